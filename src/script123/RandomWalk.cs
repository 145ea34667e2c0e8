/*
 * Moves a dynamic obstacle with smoothed random thrust and turning, and spins it in place while it
 * touches a wall or obstacle. Each physics step either turns it at 180 degrees per second, or
 * blends fresh random samples into the forward and turn values and applies them.
 */
using UnityEngine;

namespace script123 {
/// <summary>
/// 放在动态障碍物上，使其随机行走.
/// </summary>
public class RandomWalk : MonoBehaviour
{
    [Range (1f, 20f)]
    public float Speed = 2f;

    /// <summary>
    /// 随机速度 权重。
    /// </summary>
    [Range (0f, 1f)]
    public float tau = 0.8f;

    /// <summary>
    /// 随机速度的幅度范围。
    /// </summary>
    public Vector2 rangeWS;
    /// <summary>
    /// 随机速度的幅度范围。
    /// </summary>
    public Vector2 rangeAD;

    /// <summary>
    /// Smoothed forward and turn values, carried between physics steps.
    /// </summary>
    private float preWS = 0f;
    private float preAD = 0f;

    /// <summary>
    /// 如果碰撞 自乱转。
    /// </summary>
    [ReadOnly] //只读
    [SerializeField]
    private bool isCollied;

    Rigidbody rb;
    void Start ()
    {
        rb = transform.GetComponent<Rigidbody> ();
    }

    void FixedUpdate ()
    {
        if (isCollied) /// 如果撞墙了就原地自转
        {
            SelfRotate (); return;
        }
        RandomMove ();
    }
    /// <summary>
    /// 原地自转
    /// </summary>
    private void SelfRotate ()
    {
        transform.Rotate(transform.up , Time.fixedDeltaTime*180f);
    }
    /// <summary>
    /// 朝着自己前面前进.
    /// </summary>
    private void RandomMove ()
    {
        // Exponential smoothing: with tau 0.8, a previous value of 0 and a sample of 1, the new
        // value is 0.2. Samples are uniform between the two range entries.
        preWS = tau * preWS + (1f - tau) * (Random.value * (rangeWS[1] - rangeWS[0])  + rangeWS[0]);
        preAD = tau * preAD + (1f - tau) * (Random.value * (rangeAD[1] - rangeAD[0])  + rangeAD[0]);
        var dirWS = transform.forward * preWS;
        var dirAD = transform.up * preAD;
       
        // Rotate normalizes its axis, so the turn is always 100 degrees per second, and the sign
        // of preAD only picks the direction.
        transform.Rotate(dirAD,Time.fixedDeltaTime * 100f);//控制朝各个方向移动
        // VelocityChange adds to velocity every step, so speed accumulates rather than being set.
        rb.AddForce(dirWS * Speed, ForceMode.VelocityChange);
    }

    private void OnCollisionEnter (Collision collision)
    {
        if (collision.gameObject.CompareTag ("wall") || collision.gameObject.CompareTag ("staticObstacle") || collision.gameObject.CompareTag ("dynamicObstacle"))
        {
            isCollied = true;
        }
    }
    private void OnCollisionExit (Collision collision)
    {
        if (collision.gameObject.CompareTag ("wall") || collision.gameObject.CompareTag ("staticObstacle") || collision.gameObject.CompareTag ("dynamicObstacle"))
        {
            isCollied = false;
        }
    }
    
}
}
