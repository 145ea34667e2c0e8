using UnityEngine;

/// <summary>
/// Pushes its rigidbody every physics step along negative x with a random z part, so it drifts
/// across the area.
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

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        // A fresh z is drawn each step, so the sideways push jitters while the x push stays
        // fixed.
        z = Random.Range(-8f,8.3f);
        // The force goes through FixedUpdate, so its total follows physics steps, not frame rate.
        robs.AddForce(new Vector3(-4.5f,0.5f,z)*forceMultiplier);
        
    }
}
