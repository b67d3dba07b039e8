/*
 * Draws a wire circle in a transform's local space as a chain of chords spaced m_Theta radians
 * apart. Unity only draws Gizmos calls made inside its gizmo callbacks.
 */
using UnityEngine;

public class LearnGrazio
{
    public Transform m_Transform;
    public float m_Radius = 1.0f;
    public float m_Theta = 0.1f;
    public Color m_Color = Color.green;
    public LearnGrazio(float m_Radius, Color m_Color, Transform m_Transform)
    {
        this.m_Radius = m_Radius;
        this.m_Color = m_Color;
        this.m_Transform = m_Transform;
    }
    public void Circle()
    {
        // Without a transform nothing is drawn.
        if (m_Transform == null)
        {
            return;
        }

        // Keeps the step positive so the loop ends; at the 0.0001 floor it draws about 62,832
        // chords.
        if (m_Theta < 0.0001f)
        {
            m_Theta = 0.0001f;
        }

        // The previous matrix and color are saved here and restored at the end, so later gizmo
        // drawing is unaffected.
        Matrix4x4 defaultMatrix = Gizmos.matrix;
        Gizmos.matrix = m_Transform.localToWorldMatrix;
        Color defaultColor = Gizmos.color;
        Gizmos.color = m_Color;

        Vector3 beigin = Vector3.zero;
        Vector3 endPoint = Vector3.zero;
        // With the default 0.1 step, theta runs from 0 to about 6.2, giving 63 points and 62
        // chords; the first point is kept for closing.
        for (float theta = 0; theta < 2 * Mathf.PI; theta += m_Theta)
        {
            float x = m_Radius * Mathf.Cos(theta);
            float y = m_Radius * Mathf.Sin(theta);
            Vector3 endPos = new Vector3(x, y, 0);
            if (theta == 0)
            {
                endPoint = endPos;
            }
            else
            {
                Gizmos.DrawLine(beigin, endPos);
            }
            beigin = endPos;
        }


        // The closing chord joins the last sampled point back to the first.
        Gizmos.DrawLine(endPoint, beigin);
        Gizmos.color = defaultColor;
        Gizmos.matrix = defaultMatrix;
    }
}
