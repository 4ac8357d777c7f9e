/*
 * Tooltip whose Show and Hide toggle the object.
 */
using UnityEngine;

public class UIMazeCellTips : MonoBehaviour
{
    public TextMesh Desc;
    public tk2dSlicedSprite Back;

    public void SetInfo(string text)
    {
        Desc.text = text;
        // The background is the text's rendered size plus 50 on each axis.
        Back.dimensions = new Vector2(Desc.renderer.bounds.size.x + 50, Desc.renderer.bounds.size.y + 50);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
