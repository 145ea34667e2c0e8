using UnityEngine;

/// <summary>
/// Pushes its rigidbody every frame along negative x with a random z part, so it drifts across the
/// area.
/// </summary>
public class dyobs : MonoBehaviour

{
    public float forceMultiplier = 10f;
    private Rigidbody robs;
     float z;
    // Start is called before the first frame update
    void Start()
    {
        robs = GetComponent<Rigidbody>();
       
    }

    // Update is called once per frame
    void Update()
    {
        // A fresh z is drawn each frame, so the sideways push jitters while the x push stays
        // fixed.
        z = Random.Range(-8f,8.3f);
        // The force goes through Update, so its total grows with frame rate rather than physics
        // steps.
        robs.AddForce(new Vector3(-4.5f,0.5f,z)*forceMultiplier);
        
    }
}
