/*
 * Shows health by scaling the Foreground child's y; zero or negative becomes 0.001.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {

	Transform health;

	void Awake()
	{ 
		health = transform.FindChild("Foreground");
	}

	public void UpdateHealth(float hpPrecentLeft)
	{
		if(hpPrecentLeft <= 0)
			hpPrecentLeft = .001f;
		Vector3 tmp = health.localScale;
		tmp.y = hpPrecentLeft;
		health.localScale = tmp;
	}
}
