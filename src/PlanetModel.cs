/*
 * Holds one public flag telling whether the planet is colonized.
 */
using UnityEngine;

public class PlanetModel : MonoBehaviour
{
    public bool isColonized;
}
