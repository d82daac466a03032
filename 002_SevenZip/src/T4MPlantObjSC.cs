/*
 * Empty MonoBehaviour that adds no fields or behaviour to its object.
 */
using UnityEngine;

public class T4MPlantObjSC : MonoBehaviour
{
}
