/*
 * Spins a wheel model around eje in proportion to the car's forward speed, reversed when alrevez
 * is set. Front wheels get a new pivot object in Start, so steering turns the pivot while the
 * wheel keeps spinning inside it.
 */
using UnityEngine;

public class Gomas : MonoBehaviour
{
	public Vector3 eje = new Vector3(1, 0, 0);
	public bool frente;
	public bool alrevez;
	private PlayerCar pcar;
	private GameObject parentGO;
	public bool motor;

	public float gomaSpeed = 1;

	public float cantidadDeInclinacion = 30;

	// Use this for initialization
	void Start()
	{
		pcar = GetComponentInParent<PlayerCar>();
		if (frente)
		{
			// The pivot sits at the wheel's position with zero local rotation; passing true keeps
			// the wheel where it was in the world.
			parentGO = new GameObject("Transform" + name);
			parentGO.transform.SetParent(transform.parent);
			parentGO.transform.localEulerAngles = new Vector3();
			parentGO.transform.position = transform.position;
			transform.SetParent(parentGO.transform, true);
		}

	}

	// Update is called once per frame
	void Update()
	{
		if (alrevez)
			transform.Rotate(eje, pcar.relativeVelocity.z * gomaSpeed * -1);
		else
			transform.Rotate(eje, pcar.relativeVelocity.z * gomaSpeed);
		if (parentGO != null)
		{
			// Motor wheels lean on z and others steer on y; horizontal 0.5 with the default 30
			// gives 15 degrees.
			if (motor)
			{
				Vector3 g = parentGO.transform.localEulerAngles;
				g.z = pcar.horizontal * cantidadDeInclinacion;
				parentGO.transform.localEulerAngles = g;
			}
			else
			{
				Vector3 g = parentGO.transform.localEulerAngles;
				g.y = pcar.horizontal * cantidadDeInclinacion;
				parentGO.transform.localEulerAngles = g;
			}

		}
	}
}
