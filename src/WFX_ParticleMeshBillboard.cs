/*
 * Makes a particle system's mesh particles face the rendering camera. Awake clones the renderer's
 * mesh, so edits leave the shared asset alone, and caches its original vertices. Before each
 * camera renders, OnWillRenderObject rotates the cached vertices by the camera's orientation,
 * undoes the object's own rotation, and writes them into the clone.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour
{
	Mesh mesh;
	Vector3[] vertices;
	Vector3[] rvertices;

	void Awake ()
	{
		mesh = Instantiate(GetComponent<ParticleSystemRenderer>().mesh) as Mesh;
		GetComponent<ParticleSystemRenderer>().mesh = mesh;

		vertices = new Vector3[ mesh.vertices.Length];
		for( int i = 0 ; i < vertices.Length ; i++){
			vertices[i] = mesh.vertices[i];
		}
		rvertices = new Vector3[vertices.Length];
	}

	void OnDestroy()
	{
		// The copy belongs to this emitter alone.
		Destroy(mesh);
	}

	void OnWillRenderObject()
	{
		if( mesh == null || Camera.current == null){
			return;
		}

		Quaternion rot = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);
		Quaternion rotInv= Quaternion.Inverse(transform.rotation);

		for(int i = 0 ; i < rvertices.Length ; i++){
			rvertices[i] = rot * vertices[i];
			rvertices[i] = rotInv * rvertices[i];
		}

		mesh.vertices = rvertices;
	}
}
