/*
 * Global display settings: the axis convention, Change by default, and a setter that replaces the
 * camera bounding sphere with one centred at the origin.
 */
using Microsoft.Xna.Framework;

namespace LaborantLib.Settings
{
	public enum Coordinate
	{
		/// <summary>
		/// Стандартная
		/// </summary>
		Standart,
		/// <summary>
		/// c заменой осей
		/// </summary>
		Change
	}


	public static class Properties
	{
		public static void SetBBSRadius(float radius)
		{
			Camera.BigBoundingSphere = new BoundingSphere(Vector3.Zero, radius);
		}

		public static Coordinate Coordinates = Coordinate.Change;

	}
}
