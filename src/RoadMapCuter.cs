/*
 * An empty component class with no fields, methods or behaviour.
 */
using UnityEngine;
using game;

public class RoadMapCuter : MonoBehaviour 
{
}
