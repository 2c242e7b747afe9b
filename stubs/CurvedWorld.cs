// Stand-in for the Curved World rendering asset (not the asset): it keeps the bend vector that the
// game sets; nothing is drawn.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public static CurvedWorld_Controller get;
        Vector3 bend;

        void Awake() { get = this; }
        public Vector3 GetBend() { return bend; }
        public void SetBend(Vector3 value) { bend = value; }
    }
}
