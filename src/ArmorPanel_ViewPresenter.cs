/*
 * An empty behaviour that gun selection holds as its armor panel.
 */
using UnityEngine;

public class ArmorPanel_ViewPresenter : MonoBehaviour
{
}
