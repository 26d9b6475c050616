/*
 * Hit tests that check whether a target lies in a rectangle measured from a centre point, either
 * along world axes or along a transform's right and up axes.
 */
using UnityEngine;
public class SklRectRng {

    //中
    public bool CenterRectRng(Vector3 centerPos, Vector3 targetPos, float Width, float Height)
    {
        Vector3 centerDir = targetPos - centerPos;
        // Inclusive box along world axes, with Width and Height as full sizes: Width 4 and Height
        // 2 accept an offset of (1.5, -0.8).
        if (Mathf.Abs(Vector3.Dot(Vector3.right, centerDir)) <= Width / 2&& Mathf.Abs(Vector3.Dot(Vector3.up, centerDir)) <= Height/2)
        {
            return true;
        }
        return false;
    }
    //正方向指定范围
    public bool PosRectRng(Vector3 centerPos, Vector3 targetPos, float minWidth, float maxWidth, float Height, Transform self)
    {
        Vector3 centerDir = targetPos - centerPos;
        float HorizontalDis = Vector3.Dot(self.right, centerDir);
        float VerticalDis = Vector3.Dot(self.up, centerDir);
        // Only targets in front along self.right and strictly above it pass, with horizontal
        // distance in (minWidth, maxWidth] and vertical distance up to Height.
        if (HorizontalDis > 0 && VerticalDis > 0 &&Mathf.Abs(HorizontalDis) <= maxWidth && Mathf.Abs(HorizontalDis)>minWidth && Mathf.Abs(VerticalDis) <= Height)
        {
            return true;
        }

        return false;
    }

    //左右
    public bool SideRectRng(Vector3 centerPos, Vector3 targetPos,float Width, float Height,Transform self)
    {        
        Vector3 centerDir = targetPos - centerPos;
        float HorizontalDis = Vector3.Dot(self.right, centerDir);
        float VerticalDis = Vector3.Dot(self.up, centerDir);
        // Covers both sides and both vertical directions with strict bounds; Width is the full
        // size, Height a half-extent.
        if (Mathf.Abs(HorizontalDis) < Width/2 && Mathf.Abs(VerticalDis) < Height)
        {
            return true;
        }
        return false;
    }

}
