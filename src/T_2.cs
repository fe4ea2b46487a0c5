/*
 * Holds an array of game objects assigned in the Inspector.
 */
using UnityEngine;

public class T_2 : MonoBehaviour {
    public GameObject[] Massiv; 
}
