using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Follows the active character, offset by LookTo and lowered by LookDown, and keeps the corners of
	/// the area it shows in CameraMinDistance2 and CameraMaxDistance2.
	/// </summary>
	[RequireComponent(typeof(Camera))]
	public class CameraController : MonoBehaviour
	{
		public static Vector2 CameraMinDistance2;
		public static Vector2 CameraMaxDistance2;
		/// how fast the camera closes on where it should be
		public float VelocidadeSeguir = 4f;

		Vector3 _olhar;
		float _abaixo, _z;

		void Start()
		{
			_z = transform.position.z;
		}

		public void LookTo(Vector3 offset)
		{
			_olhar = offset;
		}

		public void LookDown(float distance)
		{
			_abaixo = distance;
		}

		void LateUpdate()
		{
			if (LevelManager._player != null)
			{
				Vector3 alvo = LevelManager._player.transform.position + _olhar + Vector3.down * _abaixo;
				alvo.z = _z + _olhar.z;
				transform.position = Vector3.Lerp(transform.position, alvo, VelocidadeSeguir * Time.deltaTime);
			}
			Camera camera = GetComponent<Camera>();
			Vector2 meio = new Vector2(camera.orthographicSize * camera.aspect, camera.orthographicSize);
			CameraMinDistance2 = (Vector2)transform.position - meio;
			CameraMaxDistance2 = (Vector2)transform.position + meio;
		}
	}
}
