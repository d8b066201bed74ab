// Stand-in for DOTween Pro's DOTweenAnimation (a tween is drawing and is not rebuilt): it keeps, in
// order, the ids of the tweens played on it; DOPlay plays the component's own id.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public string id = "";
        public readonly List<string> played = new List<string>();

        public void DOPlay()
        {
            played.Add(id);
        }

        public void DORestartById(string id)
        {
            played.Add(id);
        }
    }
}
