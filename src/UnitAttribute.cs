/*
 * Holds the unit text that UnitDrawer prints to the right of the marked field.
 */
using UnityEngine;

public class UnitAttribute : PropertyAttribute {

	public readonly string unit;

	public UnitAttribute(string unit){
		this.unit = unit;
	}
}
