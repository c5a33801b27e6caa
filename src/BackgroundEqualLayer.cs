/*
 * Scrolls evenly spaced background items by recycling them. Start measures the strip's width once,
 * and each Update checks only the item at index, moving it right by that width once it is more
 * than 2 units left of the camera's left edge, then stepping index cyclically. Recycling follows
 * array order, so items are expected leftmost first.
 */
using UnityEngine;

public class BackgroundEqualLayer : BackgroundLayer
{
    public Transform[] items;

    [ContextMenu("Arrange All of them with space between first two")]
    private void Arrange()
    {
        if (items.Length < 2)
            return;
        // Copies the whole first-to-second offset, y and z included, to each later item.
        Vector3 spacing = items[1].localPosition - items[0].localPosition;
        for (int i = 2; i < items.Length; i++)
            items[i].localPosition = items[i - 1].localPosition + spacing;
    }

    int index = 0;
    float width;
    void Start()
    {
        index = 0;
        float minX = float.MaxValue;
        float maxX = float.MinValue;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].localPosition.x < minX)
                minX = items[i].localPosition.x;
            if (items[i].localPosition.x > maxX)
                maxX = items[i].localPosition.x;
        }
        // Span between outermost x positions plus the spacing that Arrange keeps, e.g. 0, 10, 20
        // gives 30, so a recycled item lands one spacing after the last.
        width = maxX - minX + (items[1].localPosition.x - items[0].localPosition.x);
    }
    void Update()
    {
        // Compares world x with camera bounds but shifts localPosition, and recycles at most one
        // item per frame.
        if (items[index].position.x + 2 < GameplayControllerBase.Instance.environment.cameraManager.cameraInfo.CameraBounds.xMin)
        {
            items[index].localPosition += new Vector3(width, 0, 0);
            index++;
            if (index >= items.Length)
                index = 0;
        }
    }
}
