using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.UI;

public class StatusController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
