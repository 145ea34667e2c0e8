/*
 * Agent that respawns at a random free spot each episode and has the parent's ObstacleController
 * rebuild the obstacles. The parent must hold that controller.
 */
using UnityEngine;
using Unity.MLAgents;

namespace script123 {
public class test : Agent
{
    private ObstacleController obsCtrler;
    public Transform Target;
    public float SpawnRadius = 2f;
    Vector3 randomPos;
    protected Rigidbody agentRb;
    public LayerMask LayerMask;
    public override void Initialize ()
    {
        obsCtrler = transform.parent.GetComponent<ObstacleController> ();
        agentRb = GetComponent<Rigidbody> ();
        Debug.Log("开始准备生成目标物");
        obsCtrler.ReGenerate ();
        Debug.Log("执行生成了障碍物");

    }

    protected virtual void GenerateAgent ()
    {
        transform.rotation = Quaternion.Euler (new Vector3 (0f, Random.Range (0, 360)));
        agentRb.velocity = Vector3.zero;
        do {
            randomPos = Common.Utils.SquareRandomXZPosition (SpawnRadius, 0f);
        }
        while (Physics.CheckBox (transform.parent.TransformPoint (randomPos), transform.localScale, transform.rotation, LayerMask));
        transform.localPosition = randomPos;

    }

    public override void OnEpisodeBegin ()
    {
        // The agent is placed before ReGenerate, so its overlap test sees the previous episode's
        // obstacles, not the new ones.
        GenerateAgent ();
        //重新生成障碍物
        obsCtrler.ReGenerate ();

    }
}

}
