/*
 * Steers a car through a fixed list of waypoints as an ML-Agents agent. The waypoint index
 * persists across episodes. Reaching a point adds 10 and advances the index, wrapping to the first
 * point after the last. A wall contact, flagged by the collision callbacks, ends the episode and
 * sends the index back to zero. Each episode restarts the car at the same pose.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;
namespace RealCar{
    public class car_agent : Agent
{
    private UnityStandardAssets.Vehicles.Car.CarController car;
    protected Rigidbody agentRb;
    /// <summary>
    /// Must hold at least one point, since episode start, observation and action all index it
    /// without a bounds check.
    /// </summary>
    public List<Vector3> Target_list;

    private int index;
    


    public Transform Target;
    public Transform Target1;
    public Transform Target2;
    public Transform env;
    protected Rigidbody targetRb;
    public bool TargetObservation = true;
    protected bool wallCollided;
    protected bool targetCollided;
    protected bool blockCollided;

    // Start is called before the first frame update
    void Start()
    {
        car = GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
        agentRb = GetComponent<Rigidbody>();
    }

    public override void OnEpisodeBegin()
    {
        Vector3 targetPosition = Target_list[index];

        // The start is fixed: the car is set at rest facing +z, and a wall contact from the last
        // episode is cleared.
        this.transform.localPosition = new Vector3(0 , 0 ,-2.43f);
        this.transform.localRotation = Quaternion.identity;
        agentRb.velocity = Vector3.zero;
        agentRb.angularVelocity = Vector3.zero;
        wallCollided = false;
        Debug.Log("episode开始index:"+this.index.ToString());

    }
    /// <summary>
    /// Nine values per step: local x and z, forward x and z, sideways and forward speed in the
    /// car's frame, then the three waypoint coordinates.
    /// </summary>
    public override void CollectObservations(VectorSensor sensor)
    {
        sensor.AddObservation(this.transform.localPosition.x);
        sensor.AddObservation(this.transform.localPosition.z);
        sensor.AddObservation(this.transform.forward.x);
        sensor.AddObservation(this.transform.forward.z);

        // InverseTransformDirection turns world velocity into the car's own frame, so z is forward
        // speed and x is sideways slip.
        Vector3 velocity = transform.InverseTransformDirection(agentRb.velocity);
        sensor.AddObservation(velocity.x);
        sensor.AddObservation(velocity.z);

        // The current waypoint is observed as well, so the policy can find it.
        Vector3 targetPosition = Target_list[index];
        sensor.AddObservation(targetPosition);

    }
    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
        Vector3 targetPosition =Target_list[index];//获得目标点的三维坐标：事先获得的目标点坐标


        Debug.Log("index:"+index.ToString());//看一下当前是第几个目标点
        
        //获得小车与目标点之间的距离信息
        Debug.Log("目标点已经设定好了");

        // Measured before the Move below, so arrival is judged on the position from the previous
        // step.
        float distance = Vector3.Distance(transform.localPosition,targetPosition);

        Debug.Log("target位置："+targetPosition);
        car.Move(actionBuffers.ContinuousActions[1],actionBuffers.ContinuousActions[0],actionBuffers.ContinuousActions[0],0f);

        if(distance < 5f)//与目标点距离小于阈值
        {
            AddReward(10.0f);
            Debug.Log("到达目标点");//到达目标点
            index += 1;//到达目标点之后转到下一个目标

            Debug.Log("到达下一目标点");
            // With three waypoints, reaching index 2 makes it 3, which equals Count and wraps to
            // 0.
            if(index >= Target_list.Count)//如果全部到达目标点，初始化为0
            {
                index = 0;
            }
            


        }
        else
        {
            car.Move(actionBuffers.ContinuousActions[1],actionBuffers.ContinuousActions[0],actionBuffers.ContinuousActions[0],0f);
            AddReward(-1f/MaxStep);
            Debug.Log("距离超过3");

        }



        // SetReward(-1) replaces any waypoint bonus from the same step. The index is reset after
        // EndEpisode so the next episode starts at the first waypoint.
        if(wallCollided)
        {
                SetReward(-1.0f);
                Debug.Log("撞墙啦！");
                EndEpisode();
                index =0;
        }
    }
    private void OnCollisionEnter(Collision collision)//如果agent碰到墙或者目标点
    {
        // Walls are recognised here by the env tag.
        if(collision.gameObject.CompareTag("env"))
        {
            wallCollided = true;
        }
        else if(collision.gameObject.CompareTag("target"))
        {
            targetCollided = true;
        }
    }
    private void OnCollisionExit(Collision collision)
    {
        if(collision.gameObject.CompareTag("env"))
        {
            wallCollided = false;
        }
        else if(collision.gameObject.CompareTag("target"))
        {
            targetCollided = false;
        }
    }
    public override void Heuristic(in ActionBuffers actionsOut)
    {
        var continuousActionsOut = actionsOut.ContinuousActions;

        continuousActionsOut[1] = Input.GetAxis("Horizontal");
        continuousActionsOut[0] = Input.GetAxis("Vertical");
    }



}
}
