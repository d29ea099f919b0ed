/*
 * Accelerates a rigidbody from the horizontal and vertical input axes while its Z position stays
 * frozen. Each collision is forwarded to every callback in a public list that other components can
 * fill.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZALVATOFunBallController : MonoBehaviour
{
    public delegate void VoidFunctionCollisionParam(Collision coll);

    public float acceleration = 1f;

    Rigidbody rb;

    public List<VoidFunctionCollisionParam> collision_callbacks = new List<VoidFunctionCollisionParam>();

    // essentially like a constructor
    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
    }

    // Update is called once per frame
    void Update()
    {
        // Input adds acceleration per second to the current velocity, so holding a direction keeps
        // increasing speed.
        rb.velocity += new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) * acceleration * Time.deltaTime;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Callbacks run in list order; changing the list from inside a callback makes the foreach
        // throw InvalidOperationException.
        foreach (VoidFunctionCollisionParam callback in collision_callbacks)
        {
            callback.Invoke(collision);
        }
    }
}
