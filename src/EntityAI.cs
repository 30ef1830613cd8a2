using UnityEngine;

/// <summary>
/// Moves an enemy on the ground in a straight line to its target (there is no navmesh), facing
/// where it goes.
/// </summary>
public class EntityAI : EntityTransform
{
	/// <summary>
	/// Flat (y = 0) and normalised; zero when the target is straight above or below.
	/// </summary>
	private Vector3 direction;

	[SerializeField] private float speed = 2f;

	/// <summary>
	/// True while the last NavUpdate moved the enemy.
	/// </summary>
	public bool isMoving { get; private set; }

	private void OnDisable()
	{
		// Pooled enemies come back standing still.
		isMoving = false;
	}

	public void CalculatePath(Vector3 target)
	{
		direction = target - position;
		direction.y = 0f;
		direction = direction.normalized;
	}

	public void NavRotation()
	{
		if (direction == Vector3.zero) { return; }
		rotation = Quaternion.LookRotation(direction);
	}

	/// <summary>
	/// Called from FixedUpdate. The enemy keeps its own height and never overshoots the target.
	/// </summary>
	public void NavUpdate(Vector3 target)
	{
		CalculatePath(target);

		Vector3 from = position;
		Vector3 to = new Vector3(target.x, from.y, target.z);
		position = Vector3.MoveTowards(from, to, speed * Time.fixedDeltaTime);

		isMoving = position != from;
		NavRotation();
	}
}
