/*
 * Draws a two-point line from mouse press to release with a length cap. Each line is its own
 * object, built by CreateLine, that owns a collider and LineCollision, so it removes itself after
 * something hits it.
 */
using UnityEngine;

public class LineDrawer : MonoBehaviour
{
    [Header("Managers")]
    private GameControls _gameControls;
    [SerializeField] private Camera _camera;

    private LineRenderer _lineRend;

    [Header("Mouse Positions")]
    private Vector2 _mousePos, _startMousePos;

    private float _distance;

    [Header("LineOptions")]
    private int _currLines;
    [SerializeField] private Material _lineMaterial;

    private void Awake()
    {
        _gameControls = new GameControls();
    }

    private void OnEnable()
    {
        _gameControls.Enable();
    }

    private void OnDisable()
    {
        _gameControls.Disable();
    }

    private void Update()
    {
        // Computed from last frame's positions before this frame updates them, so the length check
        // lags one frame behind the mouse.
        _distance = Vector2.Distance(_startMousePos, _mousePos);



        if (Input.GetMouseButtonDown(0))
        {
            // A new line is made only when none is active; release clears _lineRend, so the next
            // press starts a fresh object.
            if (_lineRend == null)
            {
                CreateLine();
            }

            _startMousePos = _camera.ScreenToWorldPoint(_gameControls.Player.MousePosition.ReadValue<Vector2>()); //Inicială
            _mousePos = _camera.ScreenToWorldPoint(_gameControls.Player.MousePosition.ReadValue<Vector2>()); //Inicială
            // Both ends start at the press point, so the new line begins with zero length.
            _lineRend.SetPosition(0, new Vector3(_startMousePos.x, _startMousePos.y, 0));
            _lineRend.SetPosition(1, new Vector3(_mousePos.x, _mousePos.y, 0));
            
        }
        else if (Input.GetMouseButtonUp(0) && _lineRend)
        {
            _mousePos = _camera.ScreenToWorldPoint(_gameControls.Player.MousePosition.ReadValue<Vector2>()); //Finală

            // A line that reached 1.8 units keeps the end point frozen by the drag cap; a shorter
            // one snaps its end to the release point.
            if (_distance >= 1.8f)
            {
                _lineRend = null;
            }
            else
            {
                _lineRend.SetPosition(1, new Vector3(_mousePos.x, _mousePos.y, 0));
            }

            // Cleared in both branches so the released line is left alone; _currLines only feeds
            // the next object's name.
            _lineRend = null;
            _currLines += 1;
        }else if (Input.GetMouseButton(0))
        {
            if (_lineRend)
            {
                // Uses Camera.main here, while press and release use the serialized _camera.
                _mousePos = Camera.main.ScreenToWorldPoint(_gameControls.Player.MousePosition.ReadValue<Vector2>());
                // Once the stored length reaches 1.8 the end stops following the mouse; with the
                // one-frame lag the end can pass 1.8 by one frame's movement.
                if (_distance >= 1.8f)
                {
                    return;
                }
                else
                {
                    _lineRend.SetPosition(1, new Vector3(_mousePos.x, _mousePos.y, 0));
                }
                
            }
            
        }


    }

    private void CreateLine()
    { //Line creation, material settings, edge collider creation for lines, script creation

        // The object is named from the running count, e.g. Line0, then Line1.
        _lineRend = new GameObject("Line" + _currLines).AddComponent<LineRenderer>();

        _lineRend.material = _lineMaterial;
        _lineRend.positionCount = 2;
        _lineRend.startWidth = 1;
        _lineRend.endWidth = 1;
        _lineRend.useWorldSpace = true;
        _lineRend.numCapVertices = 50;
        // SpiderScript checks this tag to play its bounce sound.
        _lineRend.tag = "Line";

        // LineCollision's Start fetches the EdgeCollider2D and LineRenderer added here.
        _lineRend.gameObject.AddComponent<EdgeCollider2D>();
        _lineRend.gameObject.AddComponent<LineCollision>();
    }
}
