/*
 * Holds an Inspector-assigned array of GameObjects and has no behaviour of its own.
 */
using UnityEngine;



   public class RoadModelConvert : MonoBehaviour
   {
       public GameObject[] ListGameObjects;
   }
