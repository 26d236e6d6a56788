/*
 * On each V press, clones the mesh read from objMesh and assigns the copy to this object's
 * MeshFilter.
 */
using UnityEngine;

public class MeshSwap : MonoBehaviour
{
	public Mesh myMesh;
	public GameObject objMesh;

	/// <summary>
	/// objMesh needs a MeshFilter by Start, or this throws.
	/// </summary>
	void Start()
	{
		// Get a reference to the mesh in this case "Mesh 2"
		myMesh = objMesh.GetComponent<MeshFilter>().sharedMesh;
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.V))
		{
			//Create a Mesh and set it inside 
			Mesh blank = Mesh.Instantiate(myMesh);
			//Set the mesh to blank
			this.GetComponent<MeshFilter>().sharedMesh = blank;

		}

	}
}
