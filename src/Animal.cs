/*
 * Moves an animal relative to the one snowball in the scene. Each frame it caches both positions,
 * turns along the snowball-to-animal line, and walks toward the snowball; once holding it, the
 * animal moves away along that line. Touching the snowball reparents it here and clears the flag
 * of the animal it came from. Kill hands the snowball back through ResetTransform before
 * destroying a holder.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class Animal : MonoBehaviour
{
	private Transform _snowBallTransform;
	[SerializeField]
	private float _moveSpeed;
	private Vector3 _animalPositionVector3;
	private Vector3 _snowBallPositionVector3;
	private bool _isHoldingSnowball;
	private Vector3 _spawnPositionVector3;

	private void Awake()
	{
		_isHoldingSnowball = false;
		// Every animal tracks the first Snowball found at wake time for its whole life.
		_snowBallTransform = FindObjectOfType<Snowball>().transform;
		_spawnPositionVector3 = transform.position;
	}

	private void Start()
	{
		
	}

	private void Update()
	{
		// Both positions are sampled once per frame, before FaceSnowball and Move, so both methods
		// work from the same pre-move snapshot.
		_animalPositionVector3 = transform.position;
		_snowBallPositionVector3 = _snowBallTransform.position;

		FaceSnowball();
		Move();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("Snowball"))
		{
			// Parenting the snowball makes it follow this animal, and lets Kill find it again with
			// GetComponentInChildren. An animal it is snatched from no longer holds it.
			Animal holder = other.transform.parent.GetComponent<Animal>();
			if (holder != null)
			{
				holder._isHoldingSnowball = false;
			}
			other.transform.parent = transform;
			_isHoldingSnowball = true;
		}
	}

	public void FaceSnowball()
	{
		float x = 0;
		float y = 0;

		x = _animalPositionVector3.x - _snowBallPositionVector3.x;
		y = _animalPositionVector3.y - _snowBallPositionVector3.y;

		// With no horizontal offset, the rotation is left as it was. Otherwise the angle is
		// applied about forward while holding, and about back, mirroring it, while not.
		if (x != 0)
		{
			if (_isHoldingSnowball)
			{
				float angleInDegrees = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
				transform.rotation = Quaternion.AngleAxis(angleInDegrees, Vector3.forward);
			}
			else
			{
				float angleInDegrees = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
				transform.rotation = Quaternion.AngleAxis(angleInDegrees, Vector3.back);
			}
			
		}
	}

	public void Move()
	{
		float x = 0;
		float y = 0;

		x = _animalPositionVector3.x - _snowBallPositionVector3.x;
		y = _animalPositionVector3.y - _snowBallPositionVector3.y;

		float angle = 0;

		if (x != 0)
		{
			angle = Mathf.Atan2(y, x);
		}

		// With angle = Atan2(y, x), Tan(angle) equals y / x, so with x and y both nonzero these
		// reduce to x and y. For example, an animal at (3, 4) and a snowball at (0, 0) give 3 and
		// 4, distance 5, direction (0.6, 0.8).
		float xDirection = y / Mathf.Tan(angle);
		float yDirection = Mathf.Tan(angle) * x;

		float distance = Vector3.Distance(_animalPositionVector3, _snowBallPositionVector3);

		if (_isHoldingSnowball)
		{
			transform.position += (new Vector3((xDirection) / distance, (yDirection) / distance, 0) * _moveSpeed * Time.deltaTime);
		}
		else
		{
			// The -1 turns the snowball-to-animal direction around, so an animal without the
			// snowball walks toward it at _moveSpeed units per second.
			transform.position += (new Vector3((xDirection) / distance, (yDirection) / distance, 0) * _moveSpeed * -1 * Time.deltaTime);
		}
	}

	public void Kill()
	{
		Debug.Log("kill");
		if (_isHoldingSnowball)
		{
			Snowball snowBall = GetComponentInChildren<Snowball>();
			snowBall.ResetTransform();

			Destroy(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
