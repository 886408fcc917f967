/*
 * Spawns a Food prefab at a fixed point under MainFood and calls itself again 8 s later. Each
 * outside call to CreateFood starts one more such chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnFood : MonoBehaviour
{
    public GameObject Food, MainFood;
    GameObject FoodInst;
    Vector3 SpawnPos;
    void Start()
    {
        SpawnPos = new Vector3(3.45f, 0.06f, 50);
    }

    public void CreateFood()
    {
        FoodInst = Instantiate(Food, SpawnPos, Quaternion.identity);
        FoodInst.transform.parent = MainFood.transform;
        StartCoroutine(NextSpawn());
    }

    IEnumerator NextSpawn()
    {
        yield return new WaitForSeconds(8f);
        CreateFood();
    }

}
