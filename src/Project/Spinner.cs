/*
 * Spins about its local up axis at spinSpeed degrees per second.
 */
using UnityEngine;
using Framework;

namespace Project {
	public class Spinner : CoreBehaviour
	{

		public float spinSpeed;
		
		protected override void CoreAwake ()
		{
			
		}
		
		protected override void CoreUpdate ()
		{
			transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
		}
	}
}
