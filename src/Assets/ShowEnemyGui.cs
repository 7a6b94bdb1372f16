/*
 * Declares an empty MonoBehaviour that adds no behaviour to its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowEnemyGui : MonoBehaviour {
}
