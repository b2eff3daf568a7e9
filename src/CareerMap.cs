/*
 * Holds the career map's tier nodes, filled by whoever builds the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class CareerMap : MonoBehaviour
{
	public List<TierNode> tierNodes = new List<TierNode>();
}
