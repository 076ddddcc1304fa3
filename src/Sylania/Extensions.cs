using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sylania {
	public static class Extensions {
		/// <summary>
		/// Picks an element with a chance proportional to its weight. Elements weighing 0 or less are
		/// never picked; with none left the result is default(T).
		/// </summary>
		public static T RandomElementByWeight<T>(this IEnumerable<T> i_Sequence, Func<T, float> i_Weight) {
			float totalWeight = 0;
			foreach (T item in i_Sequence)
				totalWeight += Mathf.Max(0, i_Weight(item));

			float pick = UnityEngine.Random.Range(0, totalWeight);
			T result = default(T);
			foreach (T item in i_Sequence) {
				float weight = i_Weight(item);
				if (weight <= 0)
					continue;

				// Kept so rounding past the last weight still returns the last element.
				result = item;
				if (pick <= weight)
					break;
				pick -= weight;
			}
			return result;
		}

		public static void SetLayerRecursively(this GameObject i_GameObject, int i_Layer) {
			i_GameObject.layer = i_Layer;
			foreach (Transform child in i_GameObject.transform)
				child.gameObject.SetLayerRecursively(i_Layer);
		}
	}
}
