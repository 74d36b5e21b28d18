/*
 * Keeps a 2D edge collider matched to the line renderer's points every frame, and removes the line
 * object 1.5 seconds after a collision.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineCollision : MonoBehaviour
{
    private EdgeCollider2D _edgeCollider;

    private LineRenderer _lineRend;

    private void Start()
    {
        _edgeCollider = GetComponent<EdgeCollider2D>();
        _lineRend = GetComponent<LineRenderer>();
    }

    private void Update()
    {
        // Rebuilt every frame because LineDrawer keeps moving the end point while the mouse is
        // held.
        setEdgeCollider(_lineRend);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Each collision starts another timer; the first one to finish destroys the object.
        StartCoroutine(Destroy());
    }

    private void setEdgeCollider(LineRenderer lineRenderer)
    {
        List<Vector2> edges = new List<Vector2>();

        for (int point = 0; point < lineRenderer.positionCount; point++)
        {
            Vector3 lineRendererPoints = lineRenderer.GetPosition(point);
            // Z is dropped because the edge collider only takes 2D points.
            edges.Add(new Vector2(lineRendererPoints.x, lineRendererPoints.y));
        }

        _edgeCollider.SetPoints(edges);
    }

    private IEnumerator Destroy()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }
}
