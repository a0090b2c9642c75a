/*
 * Holds per-level setup data. LevelManager.levels is indexed by level number, and each Levels
 * entry lists its pick, drop, icon and customer objects, its shop-return points and its timer.
 */
using UnityEngine;

[System.Serializable]
public class Levels
{
    public GameObject[]       pick_pizza;
    public GameObject[]       drop_pizza;
    public GameObject[]       no_of_pizza;
    public GameObject[]       customers;
    public GameObject         new_pick_point;
    public GameObject         new_drop_point;
    public float              timer;
}

public class LevelManager : MonoBehaviour 
{
	public Levels[]          levels;
	
}
