/*
 * Places random static and moving obstacles under this object. ReGenerate removes the previous set
 * and instantiates the configured counts. SettingGameObject gives each obstacle a random size and
 * yaw, and resamples its position until no collider on m_LayerMask overlaps. Moving cubes get a
 * mass that grows with their volume.
 */
using System.Collections.Generic;
using UnityEngine;

namespace script123 {

public class ObstacleController : MonoBehaviour {
    public GameObject staticCube , staticCylinder , dynamicCube;
    public int staticNum = 1 , dynamicNum = 1;         //静态障碍物的数量和动态障碍物的数量

    public LayerMask m_LayerMask;

    private List<GameObject> obstacles = new List<GameObject> ();

   Vector3 randomPos;

   private void SettingGameObject (ref GameObject go , string type) {
    if(type =="cube")
    {
        // Integer Random.Range excludes the upper bound, so x is 1 or 2, y is 1 to 4 and z is 3 or
        // 4.
        go.transform.localScale = new Vector3Int (Random.Range (1, 3), Random.Range (1, 5), Random.Range (3, 5));
        go.transform.localRotation = Quaternion.Euler (new Vector3 (go.transform.localEulerAngles.x, Random.Range (0, 360), go.transform.localEulerAngles.z));
        do {
            // Lifting by half the y scale puts a unit cube's bottom at y 0. Positions are in this
            // object's local space and converted with TransformPoint for the test.
            randomPos = Common.Utils.SquareRandomXZPosition (47f, (go.transform.localScale.y *0.5f));
        }
        while (Physics.CheckBox (transform.TransformPoint (randomPos), go.transform.localScale, go.transform.rotation, m_LayerMask));
        go.transform.localPosition = randomPos;

    }
    else if(type == "cylinder")
        {
            // Each scale is an integer from 1 to 4.
            go.transform.localScale = new Vector3Int(Random.Range(1,5) , Random.Range(1,5), Random.Range(1,5));
            go.transform.localRotation = Quaternion.Euler(new Vector3(go.transform.localEulerAngles.x , Random.Range(0,360) , go.transform.localEulerAngles.z));
            do{
                randomPos = Common.Utils.SquareRandomXZPosition(47f , go.transform.localScale.y);
            }
            while(Physics.CheckCapsule(transform.TransformPoint(randomPos+new Vector3(0 ,(go.transform.localScale.y /2f),0)),transform.TransformPoint(randomPos-new Vector3(0,(go.transform.localScale.y/2),0)),Mathf.Max(go.transform.localScale.x,go.transform.localScale.z)/2,m_LayerMask));
            go.transform.localPosition = randomPos;
            

        }
}

    public void ReGenerate ()
     {
        Debug.Log("开始执行生成静态障碍物和动态障碍物111111111111111111");
        // Destroy is deferred to the end of the frame, so the old obstacles are deactivated first
        // and no longer collide while the new ones are placed.
        obstacles.ForEach(delegate(GameObject g) { g.SetActive(false); Destroy(g); });
        obstacles.Clear();
        Debug.Log("开始执行生成静态障碍物和动态障碍物222222222222");
        for (int i = 0 ; i < staticNum ; i++) {
        
            // Each static obstacle is a cube or a cylinder with even odds.
            if (Random.value > 0.5f) {
                    var staticCubes = Instantiate(staticCube , transform);
                    staticCubes.transform.parent =transform;
                    SettingGameObject(ref staticCubes , "cube");
                    obstacles.Add(staticCubes);

            }
            else
            {
                    var staticCylinders = Instantiate(staticCylinder);
                    staticCylinders.transform.parent =transform;
                    SettingGameObject(ref staticCylinders , "cylinder");
                    obstacles.Add(staticCylinders);
            }

        }
        //生成动态障碍物
         for (int i = 0 ; i < dynamicNum ; i++) {

                var dynamicCubes = Instantiate(dynamicCube);
                dynamicCubes.transform.parent =transform;
                SettingGameObject(ref dynamicCubes , "cube");
                var rigidbody = dynamicCubes.GetComponent<Rigidbody>();
                // Mass is 100 per unit of scale volume, so scale (2, 3, 4) gives 2400. The
                // dynamicCube prefab must carry a Rigidbody for this line.
                rigidbody.mass = 100f * (dynamicCubes.transform.localScale.x * dynamicCubes.transform.localScale.y * dynamicCubes.transform.localScale.z);
                obstacles.Add(dynamicCubes);
             
        }
}
}
}
