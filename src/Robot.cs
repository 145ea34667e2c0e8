/*
 * Moves a rigidbody toward a target with five discrete actions as an ML-Agents agent. Agent and
 * target restart at the same fixed local positions every episode. The agent observes both
 * positions plus its planar velocity. Each step checks arrival first, then adds the time penalty
 * and applies the chosen action.
 */
using UnityEngine;

using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;

public class Robot : Agent
{
    private Rigidbody rBody;
    public Transform Target;
    void Start()
    {
        rBody = GetComponent<Rigidbody>();
    }

    public override void OnEpisodeBegin()
    {
        rBody.angularVelocity = Vector3.zero;
        rBody.velocity = Vector3.zero;
        transform.localPosition = new Vector3(3.01f, 0.5f , 2.84f);
        
        Target.localPosition = new Vector3(-3.71f , 0.4f , -4.3f);
    }

    public override void CollectObservations(VectorSensor Sensors)
    {
        Sensors.AddObservation(Target.localPosition);
        Sensors.AddObservation(transform.localPosition);
        Sensors.AddObservation(rBody.velocity.x);
        Sensors.AddObservation(rBody.velocity.z);
    }

    /// <summary>
    /// Branch 0 picks the action: 1 forward, 2 backward, 3 turns left and 4 right; 0 or any other
    /// value leaves both vectors zero.
    /// </summary>
    public void car(ActionSegment<int> act)
    {
        Vector3 dirs = Vector3.zero;
        Vector3 rots = Vector3.zero;

        switch(act[0])
        {
            case 1:
            dirs = transform.forward *1f;
            Debug.Log("开始前进");
            break;
            case 2:
            dirs = transform.forward * -1f;
            break;
            case 3:
            rots = transform.up * -1f;
            break;
            case 4:
            rots = transform.up*1f;
            break;
            case 0:
            dirs =transform.forward * 0f;
            break;

        }
        // Turns 20 times Time.deltaTime degrees, so 0.4 degrees with a 0.02 s step.
        transform.Rotate(rots , Time.deltaTime * 20f);
        // VelocityChange adds 1 unit/s along forward on each step the action is chosen, so speed
        // builds up rather than being set.
        rBody.AddForce(dirs,ForceMode.VelocityChange);
        Debug.Log("力施加成功");

    }
    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
        // Uses the position from before this step's action. The penalty and action still run after
        // EndEpisode.
        if(Vector3.Distance(transform.localPosition,Target.localPosition) < 1.5f)
        {
            AddReward(1.0f);
            EndEpisode();
        }
        AddReward(-1f/MaxStep);
        car(actionBuffers.DiscreteActions);
        
    }

    public override void Heuristic(in ActionBuffers actionOut)
    {
        Debug.Log("手动操作");
        var discreteActionOut = actionOut.DiscreteActions;

        // Defaults to 0, so Q and no key both mean idle. W, S, A and D are checked in that order,
        // and the first held key wins.
        discreteActionOut[0] = 0;
        if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            discreteActionOut[0] = 1;
            Debug.Log("已经按下W 键");
        }
        else if(Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            discreteActionOut[0] = 2;
        }
        else if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            discreteActionOut[0] = 3;
        }
        else if(Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            discreteActionOut[0] = 4;
        }
        else if(Input.GetKey(KeyCode.Q))
        {
            discreteActionOut[0] = 0;
            
        }
    }
}
