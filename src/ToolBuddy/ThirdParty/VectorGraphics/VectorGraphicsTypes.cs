/*
 * Declares the fill rule and opacity of a filled shape, and how path corners and ends are drawn.
 * It also declares whether a value is inherited.
 */
using UnityEngine;

namespace ToolBuddy.ThirdParty.VectorGraphics
{
	public enum FillMode
	{
		/// <summary>
		/// NonZero and OddEven are the standard winding rules for deciding which areas of a
		/// self-crossing path are filled.
		/// </summary>
		NonZero = 0,
		OddEven = 1
	}

	public enum GradientFillType
	{
		Linear,
		Radial
	}

	public enum PathCorner
	{
		Tipped = 0,
		Round = 1,
		Beveled = 2
	}

	public enum PathEnding
	{
		Chop = 0,
		Square = 1,
		Round = 2
	}

	public interface IFill
	{
		FillMode Mode { get; set; }

		float Opacity { get; set; }
	}

	internal enum Inheritance
	{
		None = 0,
		Inherited = 1
	}
}
