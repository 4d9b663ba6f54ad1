using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// The character of the world map: it walks from path element to path element, to the destination it
	/// is given or, standing on an element, where the input points and the element allows.
	/// </summary>
	public class LevelMapCharacter : MonoBehaviour
	{
		public float Speed = 5f;
		public bool CollidingWithAPathElement;
		public LevelMapPathElement LastVisitedPathElement;
		LevelMapPathElement _currentPathElement;
		LevelMapPathElement _destination;

		public void SetCurrentPathElement(LevelMapPathElement pathElement)
		{
			_currentPathElement = pathElement;
		}

		public void SetDestination(LevelMapPathElement destination)
		{
			_destination = destination;
		}

		void Update()
		{
			if (_destination == null && _currentPathElement != null)
			{
				float h = Input.GetAxis("Horizontal"), v = Input.GetAxis("Vertical");
				if (h > 0.1f && _currentPathElement.CanGoRight()) _destination = _currentPathElement.Right;
				else if (h < -0.1f && _currentPathElement.CanGoLeft()) _destination = _currentPathElement.Left;
				else if (v > 0.1f && _currentPathElement.CanGoUp()) _destination = _currentPathElement.Up;
				else if (v < -0.1f && _currentPathElement.CanGoDown()) _destination = _currentPathElement.Down;
			}
			if (_destination == null) return;
			transform.position = Vector3.MoveTowards(transform.position, _destination.transform.position, Speed * Time.deltaTime);
			if (transform.position == _destination.transform.position) _destination = null;
		}
	}
}
