/*
 * Empty PropertyAttribute subclass usable as a marker on serialized fields; it carries no data.
 */
using UnityEngine;

public class InspectorToDecimal : PropertyAttribute
{

}
