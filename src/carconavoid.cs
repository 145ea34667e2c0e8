/*
 * Car agent that must reach a target across the area while avoiding tagged obstacles. Collision
 * callbacks keep flags for obs and dyobs contacts. Each step turns those flags into penalties,
 * alongside the arrival bonus and the out-of-bounds end. Movement sets velocity directly from the
 * speed and turn actions.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;

public class carconavoid : Agent
{
    // Start is called before the first frame update
    private Rigidbody rBody;
    protected bool obsCollided;

    protected bool dyobsCollided;

    public Transform Target1 ;
    public Transform Target2;
    void Start()
    {
        rBody = GetComponent<Rigidbody>();
    }

    public override void OnEpisodeBegin()
    {
        rBody.angularVelocity = Vector3.zero;
        rBody.velocity = Vector3.zero;
        // The agent spawns at x 2.71 to 8.6 and the target at x -8.31 to -6.75, so every episode
        // has to cross the middle of the area.
        transform.localPosition = new Vector3(Random.Range(2.71f,8.6f), 0.5f ,Random.value * 8);
        Target1.localPosition = new Vector3(Random.Range(-8.31f,-6.75f) , 0.5f, Random.value *8);
    }
   public override void CollectObservations(VectorSensor Sensors)
    {
        Sensors.AddObservation(Target1.localPosition);
        Sensors.AddObservation(transform.localPosition);

        Sensors.AddObservation(rBody.velocity.x);
        Sensors.AddObservation(rBody.velocity.z);

        Debug.Log("传感器数据收集成功");
    }

    /// <summary>
    /// Same motion as carcon: turn is degrees per step, and velocity is overwritten with speed
    /// along forward.
    /// </summary>
    public void car1(float speed,float turn)
    {
        rBody.transform.Rotate(Vector3.up * turn);

        rBody.velocity = speed * rBody.transform.forward;
    }
    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
        // Checks use the position before this step's move, so a step that ends the episode still
        // applies the action.
        if(Vector3.Distance(transform.localPosition,Target1.localPosition) <1.5f)
        {
            AddReward(5.0f);
            EndEpisode();
        }
        if(Mathf.Abs(transform.localPosition.z)> 8.6 || Mathf.Abs(transform.localPosition.x) > 8.6)
        {
            SetReward(-1.0f);
            EndEpisode();
        }
        // Obstacle contact does not end the episode. On every step while touching, SetReward(-5)
        // replaces that step's earlier rewards and the time penalty is then added. With MaxStep
        // 1000 such a step totals -5.001.
        if(obsCollided)
        {
            SetReward(-5.0f);
        }
        if(dyobsCollided)
        {
            SetReward(-5.0f);

        }
        AddReward(-1f/MaxStep);

        car1(actionBuffers.ContinuousActions[0]*10f , actionBuffers.ContinuousActions[1]);

        Debug.Log("已经传入动作");
    }


    private void OnCollisionEnter(Collision collision)
    {
        // The tags are tested separately, so each tag sets its own flag, and only the exit of a
        // contact with that tag clears it.
        if(collision.gameObject.CompareTag("obs"))
        {
            obsCollided = true;
        }
        if(collision.gameObject.CompareTag("dyobs"))
        {
            dyobsCollided = true;
        }
    }
    private void OnCollisionExit(Collision collision)
    {
        if(collision.gameObject.CompareTag("obs"))
        {
            obsCollided = false;
        }
                if(collision.gameObject.CompareTag("dyobs"))
        {
            dyobsCollided = false;
        }
    }

    public override void Heuristic(in ActionBuffers actionsOut)
    {
        var continuousActionsOut = actionsOut.ContinuousActions;

        continuousActionsOut[1] = Input.GetAxis("Horizontal");
        continuousActionsOut[0] = Input.GetAxis("Vertical");
    }
}
