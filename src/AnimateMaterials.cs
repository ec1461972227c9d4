/*
 * Cycles a renderer through a list of materials at a fixed interval, switching on the light with
 * the same index as the shown material, and after NumberOfCycles full passes shows
 * EndCycleMaterial for good; zero cycles loops forever.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimateMaterials : MonoBehaviour
{
    public Material[] MaterialsList;
    public Light[] LightList;
    public Transform TransformToChange;
    public float FullCycleTime = 0f;
    public int NumberOfCycles = 0;
    public Material EndCycleMaterial;
    private float stime;
    private float cycstime;
    private float ctime;
    private float swttime;
    private int cycindex;
    private int cloopnum;

    public void Start()
    {
        // Each material shows for an equal share of the cycle: FullCycleTime 2 with 4 materials
        // gives 0.5 seconds.
        swttime = FullCycleTime / MaterialsList.Length;
        TransformToChange.renderer.material = MaterialsList[0];
        cycstime = Time.time;
        cycindex = 0;
    }

    public void Update()
    {
        ctime = Time.time;
        if (NumberOfCycles > 0 && cloopnum == NumberOfCycles) {
            if (EndCycleMaterial) TransformToChange.renderer.material = EndCycleMaterial;
        } else {
            if (!(ctime - stime <= swttime))
                if (cycindex < MaterialsList.Length) {
                    if (TransformToChange.renderer) {
                        if (cycindex < LightList.Length && LightList[cycindex]) LightList[cycindex].gameObject.active = true;
                        TransformToChange.renderer.material = MaterialsList[cycindex];
                        stime = Time.time;
                        cycindex++;
                    }
                } else {
                    // Passing the end only counts a loop and rewinds; the next material appears on
                    // a later frame, and cycindex 0 turns every light off meanwhile.
                    if (NumberOfCycles > 0) cloopnum++;
                    cycindex = 0;
                }
            if (LightList != null)
            {
                // Only the light of the material that shows is on.
                for (int i = 0; i < LightList.Length; i++) LightList[i].gameObject.active = i == cycindex - 1;
            }
        }
    }
}
