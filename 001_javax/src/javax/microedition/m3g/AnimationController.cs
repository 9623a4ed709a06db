/*
 * Animation controller built on Object3D that keeps no timing state. Every getter returns zero and
 * each setter ignores its arguments, so interval, position, speed and weight always read back as
 * 0.
 */
namespace javax.microedition.m3g
{
	public class AnimationController : Object3D
	{
		public AnimationController()
		{
		}

		public int getActiveIntervalEnd()
		{
			return 0;
		}

		public int getActiveIntervalStart()
		{
			return 0;
		}

		public float getPosition(int worldTime)
		{
			return 0f;
		}

		public int getRefWorldTime()
		{
			return 0;
		}

		public float getSpeed()
		{
			return 0f;
		}

		public float getWeight()
		{
			return 0f;
		}

		public void setActiveInterval(int start, int end)
		{
		}

		public void setPosition(float sequenceTime, int worldTime)
		{
		}

		public void setSpeed(float speed, int worldTime)
		{
		}

		public void setWeight(float weight)
		{
		}
	}
}
