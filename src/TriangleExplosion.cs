/*
 * Shatters this object's mesh into one rigidbody GameObject per triangle, blows the pieces apart,
 * then hides the original. SplitMesh is a coroutine and must be run with StartCoroutine. Each
 * piece copies one triangle's vertices, normals and UVs and uses its submesh's material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriangleExplosion : MonoBehaviour
{
    public IEnumerator SplitMesh(bool destroy)
    {
        // Nothing to split without a mesh filter or a skinned renderer.
        if (this.GetComponent<MeshFilter>() == null && this.GetComponent<SkinnedMeshRenderer>() == null)
        {
            yield break;
        }

        if (this.GetComponent<Collider>())
        {
            this.GetComponent<Collider>().enabled = false;
        }

        Mesh M = new Mesh();
        if (this.GetComponent<MeshFilter>())
        {
            M = this.GetComponent<MeshFilter>().mesh;
        }
        else if (this.GetComponent<SkinnedMeshRenderer>())
        {
            // For skinned meshes the shared base mesh is read, so pieces come from the unposed
            // shape, not the current animation pose.
            M = this.GetComponent<SkinnedMeshRenderer>().sharedMesh;
        }


        Material[] materials = new Material[0];
        if (this.GetComponent<MeshRenderer>())
        {
            materials = this.GetComponent<MeshRenderer>().materials;
        }
        else if (this.GetComponent<SkinnedMeshRenderer>())
        {
            materials = this.GetComponent<SkinnedMeshRenderer>().materials;
        }

        Vector3[] verts = M.vertices;
        Vector3[] normals = M.normals;
        Vector2[] uvs = M.uv;
        for (int submesh = 0; submesh < M.subMeshCount; submesh++)
        {
            int[] indices = M.GetTriangles(submesh);

            // Indices come in groups of three, so a submesh with 36 indices yields 12 pieces.
            for (int i = 0; i < indices.Length; i += 3)
            {
                Vector3[] newVerts = new Vector3[3];
                Vector3[] newNormals = new Vector3[3];
                Vector2[] newUvs = new Vector2[3];
                for (int n = 0; n < 3; n++)
                {
                    int index = indices[i + n];
                    newVerts[n] = verts[index];
                    newUvs[n] = uvs[index];
                    newNormals[n] = normals[index];
                }

                Mesh mesh1 = new Mesh();
                mesh1.vertices = newVerts;
                mesh1.normals = newNormals;
                mesh1.uv = newUvs;
                // Listing the triangle in both windings makes it double-sided, so it stays visible
                // whichever face turns to the camera.
                mesh1.triangles = new int[] { 0, 1, 2, 2, 1, 0 };

                GameObject GO = new GameObject("Triangle " + (i / 3));
                GO.layer = LayerMask.NameToLayer("Default");
                GO.transform.position = transform.position;
                GO.transform.rotation = transform.rotation;
                GO.AddComponent<MeshRenderer>().material = materials[submesh];
                GO.AddComponent<MeshFilter>().mesh = mesh1;
                GO.AddComponent<BoxCollider>();

                // Jitters the explosion origin around the pivot, up to 0.5 sideways and 0 to 0.5
                // upward, so pieces are pushed in varied directions.
                Vector3 newPos = new Vector3(transform.position.x + Random.Range(-0.5f, 0.5f), transform.position.y + Random.Range(0.0f, 0.5f), transform.position.z + Random.Range(-0.5f, 0.5f));

                Rigidbody RB = GO.AddComponent<Rigidbody>();
                // With integer bounds, Random.Range gives a force from 300 to 499.
                RB.AddExplosionForce(Random.Range(300, 500), newPos, 5);
                // Each piece is destroyed 5 to 10 seconds later.
                Destroy(GO, 5 + Random.Range(0.0f, 5.0f));
            }
        }

        this.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        if (destroy)
        {
            Destroy(this.gameObject);
        }
    }
}
