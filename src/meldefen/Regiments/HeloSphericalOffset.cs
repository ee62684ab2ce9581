using UnityEngine;

namespace meldefen.Regiments
{
	/// <summary>
	/// A helicopter's hovering wander: the offset follows a goal point picked at random in a
	/// sphere of radius maxOffset, a new one about every avgPeriod seconds.
	/// </summary>
	public class HeloSphericalOffset
	{
		readonly float maxOffset;
		readonly float followSpeed;
		readonly float avgPeriod;

		Vector3 goal;
		float untilNextGoal;

		public Vector3 offset { get; private set; }

		public HeloSphericalOffset(float maxOffset, float followSpeed, float avgPeriod)
		{
			this.maxOffset = maxOffset;
			this.followSpeed = followSpeed;
			this.avgPeriod = avgPeriod;
		}

		public void Update(float dt)
		{
			untilNextGoal -= dt;
			if (untilNextGoal <= 0f)
			{
				goal = Random.insideUnitSphere * maxOffset;
				untilNextGoal = avgPeriod * Random.Range(0.5f, 1.5f);
			}

			// Both ends are in the sphere, and so is the way between them.
			offset = Vector3.MoveTowards(offset, goal, followSpeed * dt);
		}
	}
}
