/*
 * Each frame it casts a ray forward from this transform and draws a line to the hit point, or 1000
 * units ahead on a miss. The pointer object is moved to that end.
 */
using UnityEngine;

public class LaserPointer : MonoBehaviour
{
    public GameObject pointer;

    private LineRenderer lRenderer;
    private RaycastHit hitInfo;
    private Transform tr;
    private int shootable;
    private Material laser;
    private float length;

    void Awake()
    {
        tr = transform;
        shootable = LayerMask.GetMask("Shootable");
    }

    void Start()
    {

        lRenderer = gameObject.GetComponent<LineRenderer>();
        laser = lRenderer.material;
         

    }

    void Update()
    {
        CastLaser();
    }

    void CastLaser()
    {

        Physics.Raycast(tr.position, tr.forward, out hitInfo);
        lRenderer.SetPosition(0, tr.position);

        if (hitInfo.collider)
        {
            lRenderer.SetPosition(1, hitInfo.point);
            // Moving back 1% of the distance toward the origin keeps the pointer just off the
            // surface: 0.1 units when the hit is 10 units away.
            pointer.transform.position = hitInfo.point + (transform.position - hitInfo.point) * 0.01f;
            pointer.transform.rotation = Quaternion.LookRotation(hitInfo.normal, transform.up);
            Vector3 angles = pointer.transform.eulerAngles;
            // Pitch is forced to 90 degrees after aligning with the surface normal, and the other
            // two angles are kept.
            angles.x = 90;
            pointer.transform.eulerAngles = angles;
            length = Vector3.Distance(tr.position, hitInfo.point);
        }
        else
        {
            pointer.transform.position = tr.position + tr.forward * 1000;
            lRenderer.SetPosition(1, tr.position + tr.forward * 1000);
            length = 1000;
        }
    }
}
