/*
 * Slides objects in or out past a screen edge with iTween. Both move methods compute a point
 * beyond the chosen edge through CalculateDirectedPosition. MoveToOutScreen animates the object to
 * that point, and MoveFromOutScreen animates it from that point back to where it is. The point is
 * the object's position with one axis replaced by the screen edge, converted to world space when
 * asked, then pushed outward by the given distance.
 */
using System.Collections;
using UnityEngine;

public static class Tweenings
{
    public enum POSITION
    {
        Left = 0,
        Right = 1,
        Top = 2,
        Bottom = 3
    }

    public static void MoveToOutScreen(Camera tweenCamera, float distance, GameObject target, Tweenings.POSITION side,
        bool worldSpace, float duration, iTween.EaseType easeType)
    {
        Vector3 pos = CalculateDirectedPosition(tweenCamera, distance, target, side, worldSpace);
        Hashtable table = new Hashtable();
        table.Add("time", duration);
        table.Add("position", pos);
        table.Add("easeType", easeType);
        iTween.MoveTo(target, table);
    }

    public static void MoveFromOutScreen(Camera tweenCamera, float distance, GameObject target, Tweenings.POSITION side,
        bool worldSpace, float duration, iTween.EaseType easeType)
    {
        Vector3 pos = CalculateDirectedPosition(tweenCamera, distance, target, side, worldSpace);
        Hashtable table = new Hashtable();
        table.Add("time", duration);
        table.Add("position", pos);
        table.Add("easeType", easeType);
        iTween.MoveFrom(target, table);
    }

    /// <summary>
    /// Mixes the target's world coordinates with one screen-edge coordinate; Right, for example,
    /// gives (Screen.width, y, z), while Left and Bottom use 0.
    /// </summary>
    public static Vector3 GetScreenBorderCoordinatesForTarget(Transform target, POSITION side)
    {
        Vector3 pos = target.position;
        switch (side)
        {
        case POSITION.Left:
            pos = new Vector3(0, pos.y, pos.z);
            break;
        case POSITION.Right:
            pos = new Vector3(Screen.width, pos.y, pos.z);
            break;
        case POSITION.Top:
            pos = new Vector3(pos.x, Screen.height, pos.z);
            break;
        case POSITION.Bottom:
            pos = new Vector3(pos.x, 0, pos.z);
            break;
        default:
            pos = Vector3.zero;
            break;
        }
        return pos;
    }

    public static Vector3 CalculateDirectedPosition(Camera tweenCamera, float distance, GameObject target,
        Tweenings.POSITION side, bool worldSpace)
    {
        Vector3 pos = Vector3.zero;

        if (worldSpace)
        {
            // Without a camera argument the main camera is used. In screen mode the camera is
            // never touched, so null is accepted there.
            if (tweenCamera == null) tweenCamera = Camera.main;

            pos.z = Vector3.Distance(tweenCamera.transform.position, target.transform.position);
        }

        // In world space the border point takes the depth calculated above, so it converts at the
        // target's distance from the camera.
        Vector3 border = GetScreenBorderCoordinatesForTarget(target.transform, side);
        if (worldSpace) border.z = pos.z;
        pos = CalculatePosition(tweenCamera, border, worldSpace);

        // The push runs along world or screen axes: Left with distance 2 lowers x by 2 units, or
        // by 2 pixels when worldSpace is false.
        switch (side)
        {
        case POSITION.Left:
            pos.x = pos.x - distance;
            break;
        case POSITION.Right:
            pos.x = pos.x + distance;
            break;
        case POSITION.Top:
            pos.y = pos.y + distance;
            break;
        case POSITION.Bottom:
            pos.y = pos.y - distance;
            break;
        }
        return pos;
    }

    static Vector3 CalculatePosition(Camera cam, Vector3 position, bool worldSpace)
    {
        // Screen-space positions are returned unchanged.
        return worldSpace ? cam.ScreenToWorldPoint(position) : position;
    }
}
