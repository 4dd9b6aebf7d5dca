using UnityEngine;

namespace game
{
	/// <summary>
	/// Flag read by a worker; true makes that worker hide its picture.
	/// </summary>
	public class WorkerShield : MonoBehaviour 
	{

		public bool shield_enabled; //флаг на щит, если указать значение true
		// то рабочий чей это щит отключит картинку.
		void Start () 
		{
			// Always starts off, whatever the inspector says.
			shield_enabled = false;
		}

		public void EnableShield(bool b)
		{
			shield_enabled = b;
		}
	}
}
