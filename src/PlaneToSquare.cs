/*
 * Builds a flat ten-by-ten square mesh in the local XZ plane on Awake and maps a chosen rectangle
 * of the texture onto it. Awake fills the MeshFilter's mesh and then calls SetupUV. SetUV stores a
 * new rectangle and rotation and also calls SetupUV, so it needs Awake to have already set
 * itsMesh.
 */
using UnityEngine;

public class PlaneToSquare : MonoBehaviour {

    public Rect itsUvRect = new Rect(0, 0, 1, 1);
    public int itsUvDirection;

    private Mesh itsMesh;

    // Called when the object is initiated.
    void Awake () 
    {
        // Local variables.
        Vector3[] theVertices = null;
        int[] theTriangles = null;
        Vector4[] theTangents = null;

        // Confirm.
        print(">> " + name);

        // Setup the square object.
        theVertices = new Vector3[4];
        // Corners span -5 to 5 on X and Z with Y at zero; vertices 0 and 2 sit at X 5, and
        // vertices 1 and 3 at X -5.
        theVertices[0] = new Vector3(5, 0, -5);
        theVertices[1] = new Vector3(-5, 0, -5);
        theVertices[2] = new Vector3(5, 0, 5);
        theVertices[3] = new Vector3(-5, 0, 5);
        // Two triangles, 0-1-2 and 1-3-2, share the edge from vertex 1 to vertex 2 and together
        // cover the square.
        theTriangles = new int[6]{0, 1, 2, 1, 3, 2};
        theTangents = new Vector4[4];
        theTangents[0] = new Vector4(-1, 0, 0, -1);
        theTangents[1] = new Vector4(-1, 0, 0, -1);
        theTangents[2] = new Vector4(-1, 0, 0, -1);
        theTangents[3] = new Vector4(-1, 0, 0, -1);

        // Get references.
        itsMesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;

        // Clear.
        itsMesh.Clear();

        // Setup.
        itsMesh.vertices = theVertices;
        itsMesh.triangles = theTriangles;
        // Bounds and normals are recalculated only after the vertices and triangles are set,
        // because both are derived from them.
        itsMesh.RecalculateBounds();
        itsMesh.RecalculateNormals();
        itsMesh.tangents = theTangents;

        // Setup UV.
        SetupUV();
    }

	// Called from external.
	public void SetUV (Rect theRect, int theDirection) 
    {
        // Set members.
        itsUvRect = theRect;
        itsUvDirection = theDirection;

        // Setup UV.
        SetupUV();
    }

	// Called from local.
	private void SetupUV () 
    {
        // Local variables.
        float theMinX = 0;                      // Local.
        float theMaxX = 0;
        float theMinY = 0;
        float theMaxY = 0;
        Vector2[] theUvList = null;             // UV list.

        // Calculate.
        theMinX = Mathf.Clamp(itsUvRect.xMin, 0, 1);
        theMaxX = Mathf.Clamp(itsUvRect.xMax, 0, 1);
        // Y is flipped, so with the default rect (0,0,1,1) theMinY becomes 1 and theMaxY becomes
        // 0.
        theMinY = 1 - Mathf.Clamp(itsUvRect.yMin, 0, 1);
        theMaxY = 1 - Mathf.Clamp(itsUvRect.yMax, 0, 1);

        // Setup the uv.
        theUvList = new Vector2[4];
        // Each case puts the same four UV pairs on the vertices in a different order, which turns
        // the image on the square; case 0 gives vertex 0 (theMinX, theMinY), while case 2 is that
        // layout turned halfway round, and any value other than 0, 1 or 2 uses the default layout.
        switch (itsUvDirection){
            case 0: 
                theUvList[0] = new Vector2(theMinX, theMinY);
                theUvList[1] = new Vector2(theMaxX, theMinY);
                theUvList[2] = new Vector2(theMinX, theMaxY);
                theUvList[3] = new Vector2(theMaxX, theMaxY);
                break;
            case 1:
                theUvList[1] = new Vector2(theMinX, theMinY);
                theUvList[3] = new Vector2(theMaxX, theMinY);
                theUvList[0] = new Vector2(theMinX, theMaxY);
                theUvList[2] = new Vector2(theMaxX, theMaxY);
                break;
            case 2:
                theUvList[3] = new Vector2(theMinX, theMinY);
                theUvList[2] = new Vector2(theMaxX, theMinY);
                theUvList[1] = new Vector2(theMinX, theMaxY);
                theUvList[0] = new Vector2(theMaxX, theMaxY);
                break;
            default: 
                theUvList[2] = new Vector2(theMinX, theMinY);
                theUvList[0] = new Vector2(theMaxX, theMinY);
                theUvList[3] = new Vector2(theMinX, theMaxY);
                theUvList[1] = new Vector2(theMaxX, theMaxY);
                break;
        }

        // Setup.
        itsMesh.uv = theUvList;
    }
}
