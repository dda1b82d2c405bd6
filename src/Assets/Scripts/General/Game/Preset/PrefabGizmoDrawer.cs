/*
 * Previews a prefab in the Scene view while this object is selected. Each of the prefab's meshes
 * is drawn at this object's position, rotation and world scale, in the chosen colour, either solid
 * or as a wireframe.
 */
using UnityEngine;

public class PrefabGizmoDrawer : MonoBehaviour
{
    [SerializeField] private GameObject prefabToDraw; // Префаб для отображения
    [SerializeField] private Color gizmoColor = new Color(1, 1, 1, 0.5f); // Цвет Gizmos
    [SerializeField] private bool drawWireframe = false; // Просвечивать префаб как сетку

    private void OnDrawGizmosSelected()
    {
        // With no prefab assigned, nothing is drawn.
        if (prefabToDraw == null) return;

        Gizmos.color = gizmoColor;

        // Рисуем префаб
        DrawPrefab(prefabToDraw, transform.position, transform.rotation, transform.lossyScale);
    }

    private void DrawPrefab(GameObject prefab, Vector3 position, Quaternion rotation, Vector3 scale)
    {
        // Находим все MeshFilter на префабе
        MeshFilter[] meshFilters = prefab.GetComponentsInChildren<MeshFilter>();

        foreach (MeshFilter meshFilter in meshFilters)
        {
            if (meshFilter.sharedMesh == null) continue;

            // Трансформируем позицию и масштаб
            Matrix4x4 matrix = Matrix4x4.TRS(position, rotation, scale);
            Gizmos.matrix = matrix;

            // Рисуем меш как просвечивающийся объект
            if (drawWireframe)
            {
                Gizmos.DrawWireMesh(meshFilter.sharedMesh);
            }
            else
            {
                Gizmos.DrawMesh(meshFilter.sharedMesh);
            }
        }
    }
}
