/*
 * Lays shop elements end to end along x and recycles them as the camera moves. Start places each
 * element's streetSurface start at the camera's left edge or at the previous element's LastX, and
 * Update moves the element at index to lastPoint once its LastX is 2 units past the camera,
 * keeping lastPoint as the running end.
 */
using UnityEngine;

public class BackgroundShopsLayer : BackgroundLayer
{
    public BackgroundElement[] elements;

    float lastPoint;
    int index;
    void Start()
    {
        float newX = 0;
        for (int i = 0; i < elements.Length; i++)
        {
            if (i == 0)
            {
                newX = GameplayControllerBase.Instance.environment.cameraManager.cameraInfo.CameraBounds.xMin;
            }
            else
            {
                newX = lastPoint;
            }
            elements[i].myTransform.position = new Vector3(newX - elements[i].streetSurface.xMin, elements[i].myTransform.position.y, elements[i].myTransform.position.z);
            // LastX is read after the move, so the next element starts where this one now ends.
            lastPoint = elements[i].LastX;
        }
    }
    void Update()
    {
        if (elements[index].LastX + 2 < GameplayControllerBase.Instance.environment.cameraManager.cameraInfo.CameraBounds.xMin)
        {
            elements[index].myTransform.position = new Vector3(lastPoint - elements[index].streetSurface.xMin, elements[index].myTransform.position.y, elements[index].myTransform.position.z);
            // Updating lastPoint here lets the next recycled element follow this one.
            lastPoint = elements[index].LastX;
            index++;
            if (index >= elements.Length)
                index = 0;
        }
    }
}
