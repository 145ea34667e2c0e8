using UnityEngine;

public class CreateBoxs : MonoBehaviour
{
    public GameObject goPrefab;
    // Start is called before the first frame update
    void Start()
    {
        CreateMoreBox();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void CreateMoreBox()//批量创建预制体
    {
        // With <= the loop runs for i 0 to 5, which makes six boxes.
        for (int i = 0; i <= 5; i++)
        {
            // Boxes are placed in world space within 4.5 of the origin, with no check for overlap.
            Vector3 vs = new Vector3(Random.Range(-4.5f, 4.5f), 0.5f, Random.Range(-4.5f, 4.5f));
            Instantiate(goPrefab, vs, Quaternion.identity);
        }
    }
}
