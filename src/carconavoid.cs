using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;

/// <summary>
/// Like carcon, but the agent starts on the positive x side and the target on the negative x side,
/// with penalties for touching obstacles tagged "obs" or "dyobs".
/// </summary>
public class carconavoid : Agent
{
    // Start is called before the first frame update
    private Rigidbody rBody1;
    protected bool obscollid;

    protected bool dyobs;

    public Transform Target1 ;
    public Transform Target2;
    void Start()
    {
        rBody1 = GetComponent<Rigidbody>();
    }

    public override void OnEpisodeBegin()
    {
        rBody1.angularVelocity = Vector3.zero;
        rBody1.velocity = Vector3.zero;
        // The agent spawns at x 2.71 to 8.6 and the target at x -8.31 to -6.75, so every episode
        // has to cross the middle of the area.
        transform.localPosition = new Vector3(Random.Range(2.71f,8.6f), 0.5f ,Random.value * 8);
        Target1.localPosition = new Vector3(Random.Range(-8.31f,-6.75f) , 0.5f, Random.value *8);
    }
   public override void CollectObservations(VectorSensor Sensors)
    {
        Sensors.AddObservation(Target1.localPosition);
        Sensors.AddObservation(transform.localPosition);

        Sensors.AddObservation(rBody1.velocity.x);
        Sensors.AddObservation(rBody1.velocity.z);

        Debug.Log("传感器数据收集成功");
    }

    public void car1(float speed,float turn)
    {
        rBody1.transform.Rotate(Vector3.up * turn);

        rBody1.velocity = speed * rBody1.transform.forward;
    }
    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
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
        // The contact flags stay true for as long as the touch lasts, so each step in contact
        // resets the total to -5 without ending the episode.
        if(obscollid)
        {
            SetReward(-5.0f);
        }
        if(dyobs)
        {
            SetReward(-5.0f);

        }
        // This runs after any SetReward above, so a contact step ends at -5 minus the step
        // penalty.
        AddReward(-1f/MaxStep);

        car1(actionBuffers.ContinuousActions[0]*10f , actionBuffers.ContinuousActions[1]);

        Debug.Log("已经传入动作");
    }


    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("obs"))
        {
            obscollid = true;
        }
        if(collision.gameObject.CompareTag("dyobs"))
        {
            dyobs = true;
        }
    }
    private void OnCollisionExit(Collision collision)
    {
        if(collision.gameObject.CompareTag("obs"))
        {
            obscollid = false;
        }
                if(collision.gameObject.CompareTag("dyobs"))
        {
            dyobs = false;
        }
    }

    public override void Heuristic(in ActionBuffers actionsOut)
    {
        var continuousActionsOut = actionsOut.ContinuousActions;

        continuousActionsOut[1] = Input.GetAxis("Horizontal");
        continuousActionsOut[0] = Input.GetAxis("Vertical");
    }
}
