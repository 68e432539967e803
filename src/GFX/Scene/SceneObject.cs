using Snopy.GFX.Common;

namespace Snopy.GFX.Scene
{
	/// <summary>
	/// Base of everything a scene holds: it has a position, draws itself with GL, can be hit by
	/// a ray from the view's mouse tools and moved, and may take part in the simulation.
	/// </summary>
	public abstract class SceneObject
	{
		/// <summary>
		/// How far past a solid's surface PushOut puts a point, so the cloth lies on it, not in it.
		/// </summary>
		protected const float Skin = 0.01f;

		private Float3 position;

		protected SceneObject(Float3 position)
		{
			this.position = position;
		}

		public Float3 Position
		{
			get { return position; }
		}

		public virtual void Move(Float3 offset)
		{
			position += offset;
		}

		public abstract void Draw(Scene scene);

		/// <summary>
		/// Distance along the ray origin + t * dir (dir of unit length) to the object, or -1 if
		/// the ray misses it.
		/// </summary>
		public abstract float HitTest(Float3 origin, Float3 dir);

		/// <summary>
		/// Advances the object by dt seconds of simulation; most objects stand still.
		/// </summary>
		public virtual void Step(Scene scene, float dt)
		{
		}

		/// <summary>
		/// Moves p out to the surface when it lies inside a solid object; returns whether it did.
		/// </summary>
		public virtual bool PushOut(ref Float3 p)
		{
			return false;
		}
	}
}
