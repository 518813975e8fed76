/*
 * Makes the Levels asset in Resources reachable through Instance, loaded once at startup. Instance
 * is null if no such asset exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[CreateAssetMenu(menuName = "ScriptableObjects/Levels")]
public class Levels : ScriptableObject
{
    public static Levels Instance { get; private set; }
    [RuntimeInitializeOnLoadMethod]
    static void Init() => Instance = Resources.Load<Levels>("Levels");

    //On read la liste de Levels ScriptableObject
    public List<Level> levelList;

}
