/*
 * Keeps task points active by moving random GameObjects between the inactive pool points and the
 * active list usingPoins. startRandomPoint activates totalPoints of them at Start. Each
 * removePoint call returns one point to the pool, and after every changePointsNumber removals it
 * adds changePointsNumber new ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class FreeModeRandomPoint : MonoBehaviour
{
    public List<GameObject> points;
    public List<GameObject> usingPoins;

    public int num;
    public Transform startPoint;

    [Header("一次出现的任务点")]
    public int totalPoints = 10;

    [Header("每过n个任务点后生成n个任务点")]
    public int changePointsNumber = 3;

    // Use this for initialization
    void Start()
    {
        startRandomPoint();
    }

    public void startRandomPoint()
    {
        // points must hold at least totalPoints entries; with an empty pool, points[0] throws.
        for (int i = 0; i < totalPoints; i++)
        {
            int randomPoint = Random.Range(0, points.Count);
            usingPoins.Add(points[randomPoint]);
            points.RemoveAt(randomPoint);
            usingPoins[usingPoins.Count - 1].SetActive(true);
        }
    }

    public void reverseRandomPoint()
    {
        for (int i = 0; i < changePointsNumber; i++)
        {
            int randomPoint = Random.Range(0, points.Count);
            usingPoins.Add(points[randomPoint]);
            points.RemoveAt(randomPoint);
            usingPoins[usingPoins.Count - 1].SetActive(true);
        }
    }

    public void removePoint(GameObject obj)
    {
        Debug.Log("remove");
        // With changePointsNumber 3, removals one to three raise num to 3. The fourth removal
        // spawns three new points, resets num and then counts itself, leaving num at 1.
        if (num >= changePointsNumber)
        {
            reverseRandomPoint();
            num = 0;
        }
        // The removed object rejoins the pool only after the spawning, so it cannot be picked
        // again in the same call.
        points.Add(obj);
        usingPoins.Remove(obj);
        obj.SetActive(false);
        num++;
    }
}
