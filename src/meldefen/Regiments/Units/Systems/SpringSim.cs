using UnityEngine;

namespace meldefen.Regiments.Units.Systems
{
	/// <summary>
	/// A shake spring (e.g. a gun's recoil): a shake pushes the offset away, the push dies out
	/// (by e^-decay a second), and the spring pulls the offset back to zero, the faster the
	/// farther (distance / restoreDistDiv a second), up to maxRestoreSpeed.
	/// </summary>
	public class SpringSim
	{
		readonly float maxRestoreSpeed;
		readonly float restoreDistDiv;
		readonly float decay;

		Vector3 velocity;
		Vector3 push;
		float pushTimeLeft;

		public Vector3 offset { get; private set; }

		public SpringSim(float maxRestoreSpeed, float restoreDistDiv, float decay)
		{
			this.maxRestoreSpeed = maxRestoreSpeed;
			this.restoreDistDiv = restoreDistDiv;
			this.decay = decay;
		}

		/// <summary>Adds power to the speed, in a random direction, over transmissionTime seconds.</summary>
		public void AddShake(float power, float transmissionTime)
		{
			var dir = Random.onUnitSphere * power;
			if (transmissionTime <= 0f)
			{
				velocity += dir;
				return;
			}
			push = push * pushTimeLeft + dir;
			pushTimeLeft = transmissionTime;
			push /= transmissionTime;
		}

		public void Reset()
		{
			offset = velocity = push = Vector3.zero;
			pushTimeLeft = 0f;
		}

		public void Update(float dt)
		{
			if (pushTimeLeft > 0f)
			{
				var t = Mathf.Min(dt, pushTimeLeft);
				velocity += push * t;
				pushTimeLeft -= t;
				if (pushTimeLeft <= 0f) push = Vector3.zero;
			}

			offset += velocity * dt;
			velocity *= Mathf.Exp(-decay * dt);

			var dist = offset.magnitude;
			var restoreSpeed = restoreDistDiv > 0f ? Mathf.Min(maxRestoreSpeed, dist / restoreDistDiv) : maxRestoreSpeed;
			offset = Vector3.MoveTowards(offset, Vector3.zero, restoreSpeed * dt);
		}
	}
}
