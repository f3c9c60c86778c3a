/*
 * Declares a MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveBlock3D : MonoBehaviour {



}
