using UnityEngine;
using UnityEngine.SceneManagement;



/// <summary>
/// Once it reaches _minY, this component disables itself so later frames no longer move the object.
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
