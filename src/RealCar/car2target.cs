/*
 * Drives a car toward a target as an ML-Agents agent. Each episode moves the target to a random
 * free spot, and moves the car only when a reset is forced or after a wall hit. Collision
 * callbacks keep contact flags that the episode start and each action step read. Rewards favour
 * facing the target and getting within 10 units, and punish wall contact when AvoidWall is on.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;
using UnityStandardAssets.Vehicles.Car;

namespace RealCar
{
public class car_agentBase
{
}

public class car2target : Agent
{

    private UnityStandardAssets.Vehicles.Car.CarController car;
    protected Rigidbody agentRb;
    public Transform Target;
    protected Rigidbody targetRb;

    [ReadOnly]
    [Tooltip("智能体的初始化、复活半径")]
    public float SpawnRadius = 9f;
    [ReadOnly]
    [Tooltip("智能体位置信息的缩放比例，或智能体可移动的边界范围")]
    public float Scale = 10f;
    public bool AvoidWall = true;
    public bool TargetObservation = true;
    /// <summary>
    /// Starts true, so with AvoidWall set the first episode always places the car.
    /// </summary>
    protected bool wallCollided = true;
    protected bool targetCollided = false;
    protected bool blockCollided = false;

    public LayerMask LayerMask;

    Vector3 randomPos;

    public int t;

    public override void Initialize()
    {
        agentRb = GetComponent<Rigidbody>();
        car = GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
        targetRb = Target.GetComponent<Rigidbody>();

        // Spawn limits follow the enclosing area. An area size of (20, y, 30) halves to (10, y,
        // 15), so SpawnRadius becomes 7 and Scale 10, replacing the inspector values.
        Vector3 areaSize = GetComponentInParent<Common.GetAreaInfo>().GetSize() / 2;
        SpawnRadius = Mathf.Min( areaSize.x, areaSize.z) - 3;
        Scale = Mathf.Min( areaSize.x, areaSize.z);

    }


     /// <summary>
    /// 在指定半径范围内生成目标物。
    /// </summary>

    protected virtual void GenerateTarget()
    {
        Target.rotation = Quaternion.Euler(new Vector3(0, Random.Range(0, 360)));//设置一个随机方向
        // Positions are drawn in the parent's local space and turned into world space for the
        // overlap test. The loop repeats until nothing on LayerMask overlaps, with no retry limit.
        do {//与其他物体重叠的话重新生成。
            randomPos = Common.Utils.SquareRandomXZPosition(SpawnRadius, 0.5f);
        }
        while (Physics.CheckBox(transform.parent.TransformPoint(randomPos), Target.localScale, Target.rotation, LayerMask));
        Target.localPosition = randomPos;//生成的目标物，要在地面上。
    }

    /// <summary>
    /// 在指定半径范围内生成智能体。
    /// </summary>

     protected virtual void GenerateAgent()
    {
        transform.rotation = Quaternion.Euler(new Vector3(0f, Random.Range(0, 360)));
        // Zeroing velocity stops momentum from the last episode carrying into the new spawn.
        agentRb.velocity = Vector3.zero;
        do {//避免与其他物体重叠。
            randomPos = Common.Utils.SquareRandomXZPosition(SpawnRadius, 0f);
        }
        while (Physics.CheckBox(transform.parent.TransformPoint(randomPos), transform.localScale, transform.rotation, LayerMask));
        transform.localPosition = randomPos;

    }

    public override void OnEpisodeBegin()
    {
        //重新赋值，不然调参只会调agent_0
        AvoidWall = System.Convert.ToBoolean(Academy.Instance.EnvironmentParameters.GetWithDefault("avoid_wall", System.Convert.ToSingle(AvoidWall)));

        GenerateTarget();//刚开始一个回合肯定会生成一次目标物

        
        // Without a forced reset, a car that ended with no wall contact keeps its position. The
        // flags are cleared only after this check has read them.
        if (Common.InitializeSettings.ForceReset || (AvoidWall && wallCollided)) {//AvoidWall表示智能体是否需要避开墙
            GenerateAgent();
        }//强制重置，或者是触墙的情况，就会重新生成一个智能体。

        wallCollided = false;//物体碰撞后的三个返回值均设置为false
        targetCollided = false;
        blockCollided = false;
    }

    public override void CollectObservations(VectorSensor sensor)
    {}
    
    public override void OnActionReceived(ActionBuffers actionBuffers)
    {
        float targetDistance = Vector3.Distance(transform.localPosition, Target.localPosition);
        //路线安排：面向目标物修改奖励方法。

        Vector3 toTarget = Target.localPosition - transform.localPosition;
        // Facing is judged every step: within 60 degrees adds 1, otherwise SetReward(-1) replaces
        // everything already given this step.
        if (Vector3.Angle(this.transform.forward, toTarget) <= 60f) {
            AddReward(1.0f);
        }
        else {
            SetReward(-1.0f);
        }

        // Facing and distance use the pose from before this step's Move. With MaxStep 1000, facing
        // the target at distance 25 gives 1 - 0.01 = 0.99, and a wall hit with AvoidWall on
        // overrides that with -5.
        if (targetDistance < 10f)
        {
            AddReward(1.0f);
            EndEpisode();
        }
        else if(AvoidWall && wallCollided)
        {
            SetReward(-5f);
            EndEpisode();
        }
        else
        {
            AddReward(-10f / MaxStep);
        }

      
        // Action 0 is passed as both accel and footbrake. The controller clamps these to 0..1 and
        // -1..0, so a positive value pushes forward and a negative one backward, while action 1
        // steers. Move also runs on a step that has just ended the episode.
        car.Move(actionBuffers.ContinuousActions[1],actionBuffers.ContinuousActions[0],actionBuffers.ContinuousActions[0],0f);
   

    }
    
    private void OnCollisionEnter(Collision collision)
    {
        // The target and block flags are kept here, but only wallCollided feeds rewards and
        // respawns in this class.
        if (collision.gameObject.CompareTag("wall"))
        {
            wallCollided = true;
        }
        else if (collision.gameObject.CompareTag("target"))
        {
            targetCollided = true;
        }
        else if (collision.gameObject.CompareTag("staticObstacle")||collision.gameObject.CompareTag("dynamicObstacle"))
        {
            blockCollided = true;
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("wall"))
        {
            wallCollided = false;
        }
        else if (collision.gameObject.CompareTag("target"))
        {
            targetCollided = false;
        }
        else if (collision.gameObject.CompareTag("staticObstacle")||collision.gameObject.CompareTag("dynamicObstacle"))
        {
            blockCollided = false;
        }
    }

    public override void Heuristic(in ActionBuffers actionsOut)
    {
        var continuousActionsOut = actionsOut.ContinuousActions;

        // Vertical fills action 0 (throttle) and Horizontal fills action 1 (steering), matching
        // OnActionReceived.
        continuousActionsOut[1] = Input.GetAxis("Horizontal");
        continuousActionsOut[0] = Input.GetAxis("Vertical");
    }

}
}
