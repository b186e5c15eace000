using UnityEngine;

public class RectRotator : MonoBehaviour
{
    [SerializeField]
    private Vector3 speed = new Vector3(0.0f, 0.1f, 0.0f);

    private RectTransform rectTransform;

    // Start is called before the first frame update
    private void Start()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Adds degrees every frame rather than per second, so the spin rate follows the frame
        // rate.
        rectTransform.eulerAngles += speed;
    }
}
