/*
 * Empty MonoBehaviour listed in the component menu under NGUI Interaction, holding no state or
 * behaviour.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Widget Container")]
public class UIWidgetContainer : MonoBehaviour
{
}
