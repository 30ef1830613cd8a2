/*
 * Pooled limb-burst effect: each Trigger places the object, detaches it from its pool parent,
 * restores every child rigidbody to its cached local pose and full scale, and pushes each one
 * outward. Update shrinks the pieces to nothing over the effect's lifetime. When the timer runs
 * out, it reparents the object and deactivates it for reuse.
 */
using UnityEngine;

public class AIExplosion : MonoBehaviour
{
    private Transform ccTransform;
    private GameObject ccGameObject;
    private Rigidbody ccRigidbody;
    private TrailRenderer ccTrailRenderer;

    private bool initialize;

    private Transform originalParent;
    private Vector3[] local;
	private Rigidbody[] rigidbodies;
    /// <summary>
    /// Offset from the object's position that the pieces are pushed away from.
    /// </summary>
    [SerializeField] private Vector3 triggerPoint;

    /// <summary>
    /// Lifetime in seconds; it also sets the shrink rate, so pieces reach zero scale as the timer
    /// ends.
    /// </summary>
    private float time = 2.0f;
    private float force = 6.5f;
	private Timer timer = new Timer();

    private int Count
    {
        get { return rigidbodies.Length; }
    }

    private Vector3 position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    private Quaternion rotation
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }

    private Vector3 relative
    {
        get { return position + triggerPoint; }
    }

    private void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Scale moves by deltaTime/time per frame, so with time 2 a piece goes from scale 1 to 0 in
    /// about 2 seconds.
    /// </summary>
    private void Update()
    {
        if (timer.Over(false)) {
            transform.parent = originalParent;
            gameObject.SetActive(false);
        }

        for (int i = 0; i < Count; i++) {
			ccTransform = GetTransform(i);
            ccTransform.localScale = Vector3.MoveTowards(ccTransform.localScale, Vector3.zero, Time.deltaTime / time);
        }
    }

    /// <summary>
    /// Runs once, caching the original parent and each piece's starting local position so every
    /// later trigger can restore them.
    /// </summary>
    private void Initialize()
    {
        if (initialize) { return; }

        originalParent = transform.parent;
		rigidbodies = GetComponentsInChildren<Rigidbody>();
        local = new Vector3[Count];

        for (int i = 0; i < Count; i++) {
            local[i] = rigidbodies[i].transform.localPosition;
        }

        initialize = true;
    }

    private void CustomReset()
    {
        for (int i = 0; i < Count; i++) {
			ccRigidbody = rigidbodies[i];
            if (null == ccRigidbody) { continue; }
			ccTransform = GetTransform(i);

            // Pieces are made kinematic while being repositioned, then switched back so physics
            // takes over again.
            ccRigidbody.useGravity = false;
            ccRigidbody.isKinematic = true;

            ccTransform.localPosition = local[i];
            ccTransform.localScale = Vector3.one;

            ccRigidbody.useGravity = true;
            ccRigidbody.isKinematic = false;
        }
    }

    public void Trigger(Vector3 position, Quaternion rotation)
    {
        Initialize();
        CustomReset();

        // The parameters hide the properties of the same name, so this. is needed to write the
        // transform.
        this.position = position;
        this.rotation = rotation;
        // Unparenting keeps the burst in world space, so it does not follow the pooled parent.
        transform.parent = null;
        gameObject.SetActive(true);

        timer.Set(time);

        Vector3 dir = Vector3.zero;

        for (int i = 0; i < rigidbodies.Length; i++) {
            ccGameObject = GetGO(i);
            ccTrailRenderer = ccGameObject.GetComponent<TrailRenderer>();
            if (ccTrailRenderer) { ccTrailRenderer.Clear(); }
            ccTransform = GetTransform(i);
            // Each piece is pushed along the line from the trigger point to its own position, with
            // a fixed impulse of 6.5 after normalizing.
            dir = (ccTransform.position - relative);
			rigidbodies[i].AddForce(dir.normalized * force, ForceMode.Impulse);
        }
    }

	public GameObject GetGO(int i)
	{
		return rigidbodies[i].gameObject;
	}

	public Transform GetTransform(int i)
	{
		return rigidbodies[i].transform;
	}
}
