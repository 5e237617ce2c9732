using UnityEngine;
using UnityEngine.SceneManagement;



/// <summary>
/// Once it reaches _minY, the object rests there and this component disables itself.
/// </summary>
public class CCodigoAnim : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	public Vector3 _vel;
	public Vector3 _grav;

	public float _minY;
	// Update is called once per frame
	void Update()
	{
		if(transform.position.y <= _minY)
		{
			transform.position = new Vector3(transform.position.x,_minY,transform.position.z);
			enabled = false;
			return;
		}

		_vel += _grav * Time.deltaTime;

		transform.position += _vel * Time.deltaTime;
	}
}
