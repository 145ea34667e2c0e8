/*
 * Rolls a ball toward a target by force as an ML-Agents agent. The ball is reset only after
 * falling below y 0. Otherwise it keeps its place and only the target moves, to a random point
 * with x and z in [-4, 4). No vector observations are added here.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;

public class roller : Agent
{   
    public float forceMultiplier = 10f;
    private Rigidbody rBody;
    public Transform Target;
    // Start is called before the first frame update
    void Start()
    {
        rBody = GetComponent<Rigidbody>();
    }

    public override void OnEpisodeBegin()
    {
        if(this.transform.localPosition.y < 0)
        {
            rBody.angularVelocity = Vector3.zero;
            rBody.velocity = Vector3.zero;
            this.transform.localPosition = new Vector3(0 , 0.5f , 0);
        }
        
        Target.localPosition = new Vector3(Random.value * 8 - 4 ,0.5f,Random.value *8 -4);
    }
    public override void CollectObservations(VectorSensor sensor)
    {

    }

    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
        Vector3 dir = Vector3.zero;
        dir.x = actionBuffers.ContinuousActions[0];
        dir.z = actionBuffers.ContinuousActions[1];

        // The two actions push along x and z, scaled by forceMultiplier; the body moves in the
        // next physics step.
        rBody.AddForce(dir*forceMultiplier);

        float distanceToTarget = Vector3.Distance(this.transform.localPosition , Target.localPosition);
        
        // Arrival sets the reward to 1 and returns, skipping the fall check. A fall ends the
        // episode with no reward.
        if(distanceToTarget < 1.42f)
        {
            SetReward(1.0f);
            EndEpisode();
            return;
        }

            if(this.transform.localPosition.y< 0)//如果小球位置低于0 ， 表示地板掉下去啦
            {
                EndEpisode();

            }
        
    }

    public override void Heuristic(in ActionBuffers actionsOut)
    {
        var continuousActionsOut = actionsOut.ContinuousActions;
        continuousActionsOut[0] = Input.GetAxis("Horizontal");
        continuousActionsOut[1] = Input.GetAxis("Vertical");
    }
}
