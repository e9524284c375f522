using CaltaDex.System;
using CaltaDex.UI;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// Start and Update are empty, so attaching this component changes no behaviour.
    /// </summary>
    public class SaveManager : MonoBehaviour
    {

        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
