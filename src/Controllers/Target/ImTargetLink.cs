/*
 * Holds a reference to an ImTarget, so that code holding this component can reach that target.
 */
using UnityEngine;

namespace Controllers.Target
{
    public class ImTargetLink : MonoBehaviour
    {
        public ImTarget MainObject;
    }
}
