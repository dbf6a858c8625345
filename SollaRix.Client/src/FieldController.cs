/*
 * Unity component with one inspector-serialized flag, drawGizmos, and no behaviour.
 */
using SollaRix.Client.Extensions;
using UnityEngine;

public class FieldController : MonoBehaviour
{
    [SerializeField]
    private bool drawGizmos;
}
