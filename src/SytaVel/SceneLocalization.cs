/*
 * An empty component, plus a plain holder pairing a name with objects.
 */
using UnityEngine;
namespace SytaVel {
public class SceneLocalization : MonoBehaviour 
{
	
}
public class LocalizationEntity
{
	public string name;
	public GameObject[] objects;
}
}
