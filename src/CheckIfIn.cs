/*
 * Clamps a point inside a rectangle centred on rectPosition, keeping it widthHeight away from
 * every edge; a 100 by 100 rect at the origin with margin 10 turns (70, -5) into (40, -5).
 */
using UnityEngine;

public static class CheckIfIn
{ 
    public static Vector2 ClampInRectangle(Vector2 position, Vector2 widthHeight,Vector2 WidthHeightRect,Vector2 rectPosition)
    {
        float minX = rectPosition.x - WidthHeightRect.x / 2;
        float maxX = rectPosition.x + WidthHeightRect.x / 2;
        float minY = rectPosition.y - WidthHeightRect.y / 2;
        float maxY = rectPosition.y + WidthHeightRect.y / 2;
        
        float x = Mathf.Clamp(position.x, minX + widthHeight.x, maxX - widthHeight.x);
        float y = Mathf.Clamp(position.y, minY + widthHeight.y, maxY - widthHeight.y);

        return new Vector2(x,y);
    }
}
