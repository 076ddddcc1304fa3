/*
 * Declares an empty internal class, SpecialPlatforms, with no fields or methods.
 */
using UnityEngine;

namespace ColorTwist
{
	class SpecialPlatforms
	{
	}
}
