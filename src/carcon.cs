/*
 * Drives a rigidbody toward a target with two continuous actions, speed and turn, as an ML-Agents
 * agent. Agent and target start at random spots each episode, and leaving the ±8.6 square ends the
 * episode.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;

public class carcon : Agent
{
    // Start is called before the first frame update
    private Rigidbody rBody;
    public Transform Target;
    void Start()
    {
        rBody = GetComponent<Rigidbody>();

        Debug.Log("已经传入刚体");
    }

    public override void OnEpisodeBegin()
    {
        rBody.angularVelocity = Vector3.zero;
        rBody.velocity = Vector3.zero;
        // The agent spawns with x and z in [0, 6) and the target in [0, 8), both in the positive
        // quadrant.
        transform.localPosition = new Vector3(Random.value *6f, 0.5f ,Random.value * 6f);
        Target.localPosition = new Vector3(Random.value *8 , 0.5f, Random.value *8);
    }
   public override void CollectObservations(VectorSensor Sensors)
    {
        Sensors.AddObservation(Target.localPosition);
        Sensors.AddObservation(transform.localPosition);

        Sensors.AddObservation(rBody.velocity.x);
        Sensors.AddObservation(rBody.velocity.z);
    }

    /// <summary>
    /// Velocity is set, not added, so nothing carries over between steps. Turn is degrees per step
    /// and speed is units per second, after the caller scales action 0 by 10.
    /// </summary>
    public void car(float speed,float turn)
    {
        rBody.transform.Rotate(Vector3.up * turn);

        rBody.velocity = speed * rBody.transform.forward;
    }
    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
        if(Vector3.Distance(transform.localPosition,Target.localPosition) <1.5f)
        {
            AddReward(1.0f);
            EndEpisode();
        }

        // Both end checks can fire in one step; then this SetReward(-1) replaces the +1 just
        // added.
        if(Mathf.Abs(transform.localPosition.z)> 8.6 || Mathf.Abs(transform.localPosition.x) > 8.6)
        {
            SetReward(-1.0f);
            EndEpisode();
        }
        AddReward(-1f/MaxStep);

        car(actionBuffers.ContinuousActions[0]*10f , actionBuffers.ContinuousActions[1]);

        Debug.Log("已经传入动作");
    }

    public override void Heuristic(in ActionBuffers actionsOut)
    {
        var continuousActionsOut = actionsOut.ContinuousActions;

        continuousActionsOut[1] = Input.GetAxis("Horizontal");
        continuousActionsOut[0] = Input.GetAxis("Vertical");
    }
}
