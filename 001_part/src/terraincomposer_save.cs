/*
 * Turns Unity terrain heightmaps into meshes and computes per-vertex normals and tangents for
 * heightmap grids, including vertices on tile edges whose neighbours lie in adjacent tiles.
 * set_terrains_neighbor reads each tile's tile_x/tile_z and stores the list indices of its eight
 * surrounding tiles, plus its own index, on the terrain entry. The border normal methods then use
 * those indices to look up per-tile vertex arrays in a List<vertex_class>, so that list must be
 * ordered like terrains and set_terrains_neighbor must run first. All grids are row-major with
 * resolution vertices per row, and neighbour vertices are shifted by the tile size into the
 * current tile's local space.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class terraincomposer_save : MonoBehaviour {

	/// <summary>
	/// Builds a res×res vertex grid from the heightmap, joins each grid cell with two triangles,
	/// and attaches the mesh to a new child object of parent that uses settings.mesh_material;
	/// returns null if the terrain or its data is missing.
	/// </summary>
	public virtual Mesh convert_terrain_to_mesh(terrain_class preterrain1,GameObject parent){
		if (preterrain1.terrain != null){
			if (preterrain1.terrain.terrainData != null) {
				int res = preterrain1.terrain.terrainData.heightmapResolution;
				int resolution = res * res;
				
				Vector3[] vertices = new Vector3[resolution];
				int pass_vertices = 0;
				Vector2[] uv = new Vector2[vertices.Length];
				
				// There are res - 1 gaps across the terrain, so for size.x 1000 and res 513 the
				// spacing is 1000 / 512 ≈ 1.953.
				float space_x = preterrain1.terrain.terrainData.size.x / (res - 1);
				float space_z = preterrain1.terrain.terrainData.size.z / (res - 1);
				
				int y;
				int x;
				
				for(y = 0; y < res; y++) {
					for(x = 0; x < res; x++) {
						// Vertex index is y * res + x, so heightmap row y lies at z = y * space_z;
						// positions are local because the object is placed at the terrain's
						// position below.
						vertices[pass_vertices] = new Vector3(x * space_x,preterrain1.terrain.terrainData.GetHeight(x,y),y * space_z);
						// UVs divide by res - 1, so for res 5 they run 0, 0.25 … 1.
						uv[pass_vertices++] = new Vector2(x * 1.0f/(res - 1), y * 1.0f/(res - 1));
					}
				}
				
				int[] triangles = new int[vertices.Length * 6];
				int pass_tris = 0;
				int pos;
				
				for(y = 0; y < res - 1; y++) {
					for(x = 0; x < res - 1; x++) {
						// pos is the cell's corner at (x, y); with res 3 and pos 0 the two
						// triangles are (1, 0, 3) and (1, 3, 4), which together cover the quad,
						// and the listed order decides which side faces outward.
						pos = y * res + x;
						
						triangles[pass_tris++] = pos + 1;
						triangles[pass_tris++] = pos;
						triangles[pass_tris++] = pos + res;
						triangles[pass_tris++] = pos + 1;
						triangles[pass_tris++] = pos + res;
						triangles[pass_tris++] = pos + res + 1;
					}
				}
				
				// The new object takes the terrain's position and name, so the mesh lines up with
				// the source terrain under parent.
				GameObject object_ = new GameObject();
				object_.transform.position = preterrain1.terrain.transform.position;
				object_.transform.parent = parent.transform;
				object_.name = preterrain1.name;
				
				Mesh mesh = new Mesh();
				
				MeshFilter mesh_filter = (MeshFilter) object_.AddComponent(typeof(MeshFilter));
				MeshRenderer mesh_renderer = (MeshRenderer) object_.AddComponent(typeof(MeshRenderer));
				mesh_renderer.material = settings.mesh_material;
				
				mesh_filter.mesh = mesh;
				
				// 16-bit indices reach only 65535 vertices; res 257 and up need 32-bit ones.
				mesh.indexFormat = resolution > ushort.MaxValue ? UnityEngine.Rendering.IndexFormat.UInt32 : UnityEngine.Rendering.IndexFormat.UInt16;
				// indexFormat is set before vertices are assigned, so Unity accepts a vertex count
				// above the 16-bit limit.
				mesh.vertices = vertices;
				mesh.triangles = triangles;
				mesh.uv = uv;
				return mesh;
			}
		}

		return null;

	}

	/// <summary>
	/// Averages the face normals of the eight triangles fanned around vertex pos and builds a
	/// tangent from the left and right heights; pos must not be on the first or last row or column,
	/// or the ±1 and ±resolution lookups leave the array or wrap to another row.
	/// </summary>
	public virtual normal_class calc_normal(float space,vertex_class vertex,int pos,int resolution){
		normal_class normal = new normal_class();
		
		Vector3 t2;
		Vector3 t4;
		Vector3 t6;
		Vector3 t8;
		Vector3 t1;
		Vector3 t3;
		Vector3 t5;
		Vector3 t7;
		Vector3 t9;

		// t1..t9 read the 3×3 block row by row: t1–t3 one row back (pos - resolution), t4–t6 the
		// same row, t7–t9 one row ahead, with t5 at the centre.
		t5 = vertex.vertices[pos];
		t1 = vertex.vertices[pos - resolution - 1];
		t2 = vertex.vertices[pos - resolution];
		t3 = vertex.vertices[pos - resolution + 1];
		t4 = vertex.vertices[pos - 1];
		t6 = vertex.vertices[pos + 1];
		t7 = vertex.vertices[pos + resolution - 1];
		t8 = vertex.vertices[pos + resolution];
		t9 = vertex.vertices[pos + resolution + 1];
		
		// Each cross takes two edges from t5 to adjacent ring vertices, so the eight terms sweep
		// once around the centre.
		normal.normal = Vector3.Cross(t1-t5,t2-t5);
		normal.normal += Vector3.Cross(t2-t5,t3-t5);
		normal.normal += Vector3.Cross(t4-t5,t1-t5);
		normal.normal += Vector3.Cross(t3-t5,t6-t5);
		normal.normal += Vector3.Cross(t7-t5,t4-t5);
		normal.normal += Vector3.Cross(t6-t5,t9-t5);
		normal.normal += Vector3.Cross(t8-t5,t7-t5);
		normal.normal += Vector3.Cross(t9-t5,t8-t5);
		// Dividing by 8 does not change the direction once the result is normalized; only the sum
		// of the crosses matters.
		normal.normal = (normal.normal / 8.0f).normalized;
		
		// The crosses point down, so the whole normal is negated to point up.
		normal.normal *= -1;

		float height1;
		float height2;

		height1 = t4.y;
		height2 = t6.y;

		// The y term is the height change from t4 to t6. Normalizing as a Vector4 includes w, so
		// with space 2 and equal heights the result is (-2, 0, 0, -2) / √8 ≈ (-0.707, 0, 0,
		// -0.707).
		Vector4 tangent = new Vector4(0 - space, height2 - height1, 0.0f, 0.0f - space);
		normal.tangent = tangent.normalized;
		
		return normal;
	}

	/// <summary>
	/// Computes the normal for vertex (0, y) on the tile's left column; y must be between 1 and
	/// resolution - 2 because rows y - 1 and y + 1 are read from this tile.
	/// </summary>
	public virtual normal_class calc_normal_border_left(terrain_class preterrain1,float space,List<vertex_class> vertex,int y,int resolution,Vector3 size){
		normal_class normal = new normal_class();
		
		Vector3 t2 = Vector3.zero;
		Vector3 t4 = Vector3.zero;
		Vector3 t6 = Vector3.zero;
		Vector3 t8 = Vector3.zero;
		Vector3 t1 = Vector3.zero;
		Vector3 t3 = Vector3.zero;
		Vector3 t5 = Vector3.zero;
		Vector3 t7 = Vector3.zero;
		Vector3 t9 = Vector3.zero;

		bool to_cross1 = true;
		bool to_cross2 = true;
		bool to_cross3 = true;
		bool to_cross4 = true;
		bool to_cross7 = true;
		bool to_cross8 = true;
		bool to_cross9 = true;

		Vector3 addnormal = Vector3.zero;
		float cross_count = 0;
		
		t5 = vertex[preterrain1.index].vertices[y * resolution];
		if (preterrain1.neighbor.left > -1){
			// Column resolution - 2 is used because the left tile's last column lies on this
			// tile's column 0. If vertices sit at x * space, that column is at size.x - space, and
			// subtracting size.x moves it to -space, one step left of t5.
			t1 = vertex[preterrain1.neighbor.left].vertices[resolution - 2 + (y - 1) * resolution] - new Vector3(size.x,0,0);
			t4 = vertex[preterrain1.neighbor.left].vertices[resolution - 2 + y * resolution] - new Vector3(size.x,0,0);
			t7 = vertex[preterrain1.neighbor.left].vertices[resolution - 2 + (y + 1) * resolution] - new Vector3(size.x,0,0);
		}else{
			// Without a left tile, every triangle that uses t1, t4 or t7 is skipped, leaving four
			// of the eight crosses.
			to_cross1 = false;
			to_cross4 = false;
			to_cross7 = false;
		}

		t2 = vertex[preterrain1.index].vertices[(y - 1) * resolution];
		t3 = vertex[preterrain1.index].vertices[1 + (y - 1) * resolution];
		t8 = vertex[preterrain1.index].vertices[(y + 1) * resolution];
		t9 = vertex[preterrain1.index].vertices[1 + (y + 1) * resolution];
		t6 = vertex[preterrain1.index].vertices[1 + y * resolution];

		// cross_count counts only the triangles whose vertices all exist; the two-level ifs
		// require both ring vertices of a triangle to be present.
		if (to_cross1){if (to_cross2){addnormal = Vector3.Cross(t1-t5,t2-t5);cross_count++;}}
		if (to_cross2) {if (to_cross3){addnormal += Vector3.Cross(t2-t5,t3-t5);cross_count++;}}
		if (to_cross4) {if (to_cross1){addnormal += Vector3.Cross(t4-t5,t1-t5);cross_count++;}}
		if (to_cross3) {addnormal += Vector3.Cross(t3-t5,t6-t5);cross_count++;}
		if (to_cross7) {if (to_cross4){addnormal += Vector3.Cross(t7-t5,t4-t5);cross_count++;}}
		if (to_cross9) {addnormal += Vector3.Cross(t6-t5,t9-t5);cross_count++;}
		if (to_cross7) {if (to_cross8){addnormal += Vector3.Cross(t8-t5,t7-t5);cross_count++;}}
		if (to_cross8) {if (to_cross9){addnormal += Vector3.Cross(t9-t5,t8-t5);cross_count++;}}
		
		normal.normal = (addnormal / cross_count).normalized;
		
		normal.normal *= -1;
		
		float height1;
		float height2;
		
		// With no left vertex the slope falls back to a one-sided difference from t5 to t6.
		if (to_cross4)
		{height1 = t4.y;}
		else height1 = t5.y;
		
		height2 = t6.y;
		
		Vector4 tangent = new Vector4(0 - space, height2 - height1, 0.0f, 0.0f - space);
		normal.tangent = tangent.normalized;
		
		return normal;
	}

	/// <summary>
	/// Mirror of the left case for vertex (resolution - 1, y) on the right column, reading column 1
	/// of the right tile shifted by +size.x; y must again be 1..resolution - 2.
	/// </summary>
	public virtual normal_class calc_normal_border_right(terrain_class preterrain1,float space,List<vertex_class> vertex,int y,int resolution,Vector3 size){
		normal_class normal = new normal_class();
		
		Vector3 t2 = Vector3.zero;
		Vector3 t4 = Vector3.zero;
		Vector3 t6 = Vector3.zero;
		Vector3 t8 = Vector3.zero;
		Vector3 t1 = Vector3.zero;
		Vector3 t3 = Vector3.zero;
		Vector3 t5 = Vector3.zero;
		Vector3 t7 = Vector3.zero;
		Vector3 t9 = Vector3.zero;

		bool to_cross1 = true;
		bool to_cross2 = true;
		bool to_cross3 = true;
		bool to_cross6 = true;
		bool to_cross7 = true;
		bool to_cross8 = true;
		bool to_cross9 = true;

		Vector3 addnormal = Vector3.zero;
		float cross_count = 0;
		
		if (preterrain1.neighbor.right > -1){
			// Column 1 of the right tile is used because its column 0 lies on this tile's last
			// column, so column 1 is one step further right.
			t3 = vertex[preterrain1.neighbor.right].vertices[1 + (y - 1) * resolution] + new Vector3(size.x,0,0);
			t6 = vertex[preterrain1.neighbor.right].vertices[1 + y * resolution] + new Vector3(size.x,0,0);
			t9 = vertex[preterrain1.neighbor.right].vertices[1 + (y + 1) * resolution] + new Vector3(size.x,0,0);
		}else{
			to_cross3 = false;
			to_cross6 = false;
			to_cross9 = false;
		}
		
		t1 = vertex[preterrain1.index].vertices[resolution - 2 + (y - 1) * resolution];
		t2 = vertex[preterrain1.index].vertices[resolution - 1 + (y - 1) * resolution];
		t7 = vertex[preterrain1.index].vertices[resolution - 2 + (y + 1) * resolution];
		t8 = vertex[preterrain1.index].vertices[resolution - 1 + (y + 1) * resolution];
		t5 = vertex[preterrain1.index].vertices[resolution - 1 + y * resolution];
		t4 = vertex[preterrain1.index].vertices[resolution - 2 + y * resolution];

		if (to_cross1){if (to_cross2){addnormal = Vector3.Cross(t1-t5,t2-t5);cross_count++;}}
		if (to_cross2){if (to_cross3){addnormal += Vector3.Cross(t2-t5,t3-t5);cross_count++;}}
		// t1 and t4 both come from this tile, so this triangle, like the one using t7 below, needs
		// no neighbour check.
		if (to_cross1){addnormal += Vector3.Cross(t4-t5,t1-t5);cross_count++;}
		if (to_cross3){if (to_cross6){addnormal += Vector3.Cross(t3-t5,t6-t5);cross_count++;}}
		if (to_cross7) {addnormal += Vector3.Cross(t7-t5,t4-t5);cross_count++;}
		if (to_cross6) {if (to_cross9){addnormal += Vector3.Cross(t6-t5,t9-t5);cross_count++;}}
		if (to_cross7) {if (to_cross8){addnormal += Vector3.Cross(t8-t5,t7-t5);cross_count++;}}
		if (to_cross8) {if (to_cross9){addnormal += Vector3.Cross(t9-t5,t8-t5);cross_count++;}}
		
		normal.normal = (addnormal / cross_count).normalized;
		
		normal.normal *= -1;
		
		float height1;
		float height2;
		
		height1 = t4.y;
		
		// Without a right tile, height2 falls back to t5, making the tangent slope one-sided.
		if (to_cross6)
		{height2 = t6.y;}
		else height2 = t5.y;
		
		Vector4 tangent = new Vector4(0 - space, height2 - height1, 0.0f, 0.0f - space);
		normal.tangent = tangent.normalized;
		
		return normal;
	}

	/// <summary>
	/// Normal for vertex (x, resolution - 1) on the tile's last row, combining this tile with the
	/// top tile and, at the ends of the row, the side and diagonal tiles.
	/// </summary>
	public virtual normal_class calc_normal_border_top(terrain_class preterrain1,float space,List<vertex_class> vertex,int x,int resolution,Vector3 size){
		normal_class normal = new normal_class();
		
		Vector3 t2 = Vector3.zero;
		Vector3 t4 = Vector3.zero;
		Vector3 t6 = Vector3.zero;
		Vector3 t8 = Vector3.zero;
		Vector3 t1 = Vector3.zero;
		Vector3 t3 = Vector3.zero;
		Vector3 t5 = Vector3.zero;
		Vector3 t7 = Vector3.zero;
		Vector3 t9 = Vector3.zero;

		bool to_cross1 = true;
		bool to_cross3 = true;
		bool to_cross4 = true;
		bool to_cross6 = true;
		bool to_cross7 = true;
		bool to_cross8 = true;
		bool to_cross9 = true;

		Vector3 addnormal = Vector3.zero;
		float cross_count = 0;

		float height1;
		float height2;

		// Three cases: x at the last column (corner with the right tiles), x at 0 (corner with the
		// left tiles), or a column in between where only the top tile is needed.
		if (x + 1 > resolution - 1){
			
			if (preterrain1.neighbor.right > -1){
				// Column 1 of the right tile, on its last and second-to-last rows, gives t6 and t3
				// beside this corner.
				t6 = vertex[preterrain1.neighbor.right].vertices[1 + resolution * (resolution - 1)] + new Vector3(size.x,0,0);
				t3 = vertex[preterrain1.neighbor.right].vertices[1 + resolution * (resolution - 2)] + new Vector3(size.x,0,0);

				if (preterrain1.neighbor.top_right > - 1){
					// Index resolution + 1 is row 1, column 1 of the top-right tile, shifted by
					// both tile sizes into this tile's space.
					t9 = vertex[preterrain1.neighbor.top_right].vertices[resolution + 1] + new Vector3(size.x,0,size.z);
				}else{
					to_cross9 = false;
				}
			}else{
				to_cross3 = false;
				to_cross6 = false;
				to_cross9 = false;
			}

			if (preterrain1.neighbor.top > - 1){
				// The top tile's row 1 (index x + resolution) is used because its row 0 lies on
				// this tile's last row; the +size.z shift places it one step past the edge.
				t7 = vertex[preterrain1.neighbor.top].vertices[x - 1 + resolution] + new Vector3(0,0,size.z);
				t8 = vertex[preterrain1.neighbor.top].vertices[x + resolution] + new Vector3(0,0,size.z);

			}else{
				to_cross7 = false;
				to_cross8 = false;
			}

			t1 = vertex[preterrain1.index].vertices[x - 1 + resolution * (resolution - 2)];
			t4 = vertex[preterrain1.index].vertices[x - 1 + resolution * (resolution - 1)];

		}else if (x - 1 < 0){
			
			if (preterrain1.neighbor.left > -1){
				t1 = vertex[preterrain1.neighbor.left].vertices[resolution - 2 + resolution * (resolution - 2)] - new Vector3(size.x,0,0);
				t4 = vertex[preterrain1.neighbor.left].vertices[resolution - 2 + resolution * (resolution - 1)] - new Vector3(size.x,0,0);

				if (preterrain1.neighbor.top_left > - 1){
					// Subtracting (size.x, 0, -size.z) moves the top-left vertex by -size.x in x
					// and +size.z in z.
					t7 = vertex[preterrain1.neighbor.top_left].vertices[resolution - 2 + resolution] - new Vector3(size.x,0,-size.z);
				}else{
					to_cross7 = false;
				}
			}else{
				to_cross1 = false;
				to_cross4 = false;
				to_cross7 = false;
			}
			
			if (preterrain1.neighbor.top > - 1){
				t8 = vertex[preterrain1.neighbor.top].vertices[x + 0 + resolution] + new Vector3(0,0,size.z);
				t9 = vertex[preterrain1.neighbor.top].vertices[x + 1 + resolution] + new Vector3(0,0,size.z);
			}else{
				to_cross8 = false;
				to_cross9 = false;
			}

			t3 = vertex[preterrain1.index].vertices[x + 1 + resolution * (resolution - 2)];
			t6 = vertex[preterrain1.index].vertices[x + 1 + resolution * (resolution - 1)];
			
		}else{

			// Mid-row vertices take all of t7..t9 from the top tile and t1, t3, t4 and t6 from
			// this tile.
			if (preterrain1.neighbor.top > - 1){
				t7 = vertex[preterrain1.neighbor.top].vertices[x - 1 + resolution] + new Vector3(0,0,size.z);
				t8 = vertex[preterrain1.neighbor.top].vertices[x + 0 + resolution] + new Vector3(0,0,size.z);
				t9 = vertex[preterrain1.neighbor.top].vertices[x + 1 + resolution] + new Vector3(0,0,size.z);
			}else{
				to_cross7 = false;
				to_cross8 = false;
				to_cross9 = false;
			}

			t1 = vertex[preterrain1.index].vertices[x - 1 + resolution * (resolution - 2)];
			t3 = vertex[preterrain1.index].vertices[x + 1 + resolution * (resolution - 2)];
			t4 = vertex[preterrain1.index].vertices[x - 1 + resolution * (resolution - 1)];
			t6 = vertex[preterrain1.index].vertices[x + 1 + resolution * (resolution - 1)];

		}
		
		// t5 and t2 always come from this tile, which is why to_cross2 is not needed here.
		t5 = vertex[preterrain1.index].vertices[x + resolution * (resolution - 1)];
		t2 = vertex[preterrain1.index].vertices[x + resolution * (resolution - 2)];

		// In this method t1 and t3 decide on their own whether the triangles with t2 are added,
		// because t2 always exists.
		if (to_cross1){addnormal = Vector3.Cross(t1-t5,t2-t5);cross_count++;}
		if (to_cross3){addnormal += Vector3.Cross(t2-t5,t3-t5);cross_count++;}

		if (to_cross1){if (to_cross4){addnormal += Vector3.Cross(t4-t5,t1-t5);cross_count++;}}
		if (to_cross3){if (to_cross6){addnormal += Vector3.Cross(t3-t5,t6-t5);cross_count++;}}

		if (to_cross7) {if (to_cross4){addnormal += Vector3.Cross(t7-t5,t4-t5);cross_count++;}}
		if (to_cross6) {if (to_cross9){addnormal += Vector3.Cross(t6-t5,t9-t5);cross_count++;}}

		if (to_cross7) {if (to_cross8){addnormal += Vector3.Cross(t8-t5,t7-t5);cross_count++;}}
		if (to_cross9) {if (to_cross8){addnormal += Vector3.Cross(t9-t5,t8-t5);cross_count++;}}
		
		normal.normal = (addnormal / cross_count).normalized;
		
		normal.normal *= -1;
		
		// Missing side vertices fall back to t5, so the tangent slope becomes one-sided at a
		// corner without a side tile.
		if (to_cross4)
		
		{height1 = t4.y;}
		else height1 = t5.y;
		
		if (to_cross6)
		
		{height2 = t6.y;}
		else height2 = t5.y;
		
		Vector4 tangent = new Vector4(0 - space, height2 - height1, 0.0f, 0.0f - space);
		normal.tangent = tangent.normalized;
		
		return normal;
	}

	/// <summary>
	/// Normal for vertex (x, 0) on the tile's first row, reading the bottom tile's row resolution -
	/// 2 shifted by -size.z, with the same three column cases as the top-row method.
	/// </summary>
	public virtual normal_class calc_normal_border_bottom(terrain_class preterrain1,float space,List<vertex_class> vertex,int x,int resolution,Vector3 size){
		normal_class normal = new normal_class();
		
		Vector3 t2 = Vector3.zero;
		Vector3 t4 = Vector3.zero;
		Vector3 t6 = Vector3.zero;
		Vector3 t8 = Vector3.zero;
		Vector3 t1 = Vector3.zero;
		Vector3 t3 = Vector3.zero;
		Vector3 t5 = Vector3.zero;
		Vector3 t7 = Vector3.zero;
		Vector3 t9 = Vector3.zero;

		bool to_cross1 = true;
		bool to_cross2 = true;
		bool to_cross3 = true;
		bool to_cross4 = true;
		bool to_cross6 = true;
		bool to_cross7 = true;
		bool to_cross9 = true;

		Vector3 addnormal = Vector3.zero;
		float cross_count = 0;

		float height1;
		float height2;

		if (x + 1 > resolution - 1){
			
			if (preterrain1.neighbor.right > -1){
				// Index 1 is row 0, column 1 of the right tile, and 1 + resolution is row 1 of
				// that column.
				t6 = vertex[preterrain1.neighbor.right].vertices[1] + new Vector3(size.x,0,0);
				t9 = vertex[preterrain1.neighbor.right].vertices[1 + resolution] + new Vector3(size.x,0,0);
			
				if (preterrain1.neighbor.bottom_right > - 1){
					// The bottom-right tile supplies its second-to-last row, column 1, shifted
					// +size.x and -size.z; without it only t3 is dropped, and t6 and t9 stay in
					// use.
					t3 = vertex[preterrain1.neighbor.bottom_right].vertices[1 + resolution * (resolution - 2)] + new Vector3(size.x,0,-size.z);
				}else{
					to_cross3 = false;
				}

			}else{
				to_cross3 = false;
				to_cross6 = false;
				to_cross9 = false;
			}
			
			if (preterrain1.neighbor.bottom > - 1){
				// Row resolution - 2 of the bottom tile is used because its last row lies on this
				// tile's row 0.
				t1 = vertex[preterrain1.neighbor.bottom].vertices[x - 1 + resolution * (resolution - 2)] - new Vector3(0,0,size.z);
				t2 = vertex[preterrain1.neighbor.bottom].vertices[x + 0 + resolution * (resolution - 2)] - new Vector3(0,0,size.z);
				
			}else{
				to_cross1 = false;
				to_cross2 = false;
			}
			
			t7 = vertex[preterrain1.index].vertices[x - 1 + resolution];
			t4 = vertex[preterrain1.index].vertices[x - 1];
			
		}else if (x - 1 < 0){
			
			if (preterrain1.neighbor.left > -1){
				t7 = vertex[preterrain1.neighbor.left].vertices[resolution - 2 + resolution] - new Vector3(size.x,0,0);
				t4 = vertex[preterrain1.neighbor.left].vertices[resolution - 2 + 0] - new Vector3(size.x,0,0);
				
				if (preterrain1.neighbor.bottom_left > - 1){
					// Shifting by -(size.x, 0, size.z) places the bottom-left tile's vertex
					// diagonally below and left of t5.
					t1 = vertex[preterrain1.neighbor.bottom_left].vertices[resolution - 2 + resolution * (resolution - 2)] - new Vector3(size.x,0,size.z);
				}else{
					to_cross1 = false;
				}
			}else{
				to_cross1 = false;
				to_cross4 = false;
				to_cross7 = false;
			}
			
			if (preterrain1.neighbor.bottom > - 1){
				t2 = vertex[preterrain1.neighbor.bottom].vertices[x + 0 + resolution * (resolution - 2)] - new Vector3(0,0,size.z);
				t3 = vertex[preterrain1.neighbor.bottom].vertices[x + 1 + resolution * (resolution - 2)] - new Vector3(0,0,size.z);
				
			}else{
				to_cross2 = false;
				to_cross3 = false;
			}
			
			t9 = vertex[preterrain1.index].vertices[x + 1 + resolution];
			t6 = vertex[preterrain1.index].vertices[x + 1];
			
		}else{

			if (preterrain1.neighbor.bottom > - 1){
				t1 = vertex[preterrain1.neighbor.bottom].vertices[x - 1 + resolution * (resolution - 2)] - new Vector3(0,0,size.z);
				t2 = vertex[preterrain1.neighbor.bottom].vertices[x + 0 + resolution * (resolution - 2)] - new Vector3(0,0,size.z);
				t3 = vertex[preterrain1.neighbor.bottom].vertices[x + 1 + resolution * (resolution - 2)] - new Vector3(0,0,size.z);
			}else{
				to_cross1 = false;
				to_cross2 = false;
				to_cross3 = false;
			}
			
			t7 = vertex[preterrain1.index].vertices[x - 1 + resolution];
			t9 = vertex[preterrain1.index].vertices[x + 1 + resolution];
			t4 = vertex[preterrain1.index].vertices[x - 1];
			t6 = vertex[preterrain1.index].vertices[x + 1];
			
		}
		
		// t5 and t8 always come from this tile's rows 0 and 1, so the crosses at the end check
		// only t7 and t9.
		t5 = vertex[preterrain1.index].vertices[x];
		t8 = vertex[preterrain1.index].vertices[x + resolution];

		if (to_cross1){if (to_cross2){addnormal = Vector3.Cross(t1-t5,t2-t5);cross_count++;}}
		if (to_cross3) {if (to_cross2){addnormal += Vector3.Cross(t2-t5,t3-t5);cross_count++;}}
		if (to_cross1) {if (to_cross4){addnormal += Vector3.Cross(t4-t5,t1-t5);cross_count++;}}
		if (to_cross3) {if (to_cross6){addnormal += Vector3.Cross(t3-t5,t6-t5);cross_count++;}}
		if (to_cross7) {if (to_cross4){addnormal += Vector3.Cross(t7-t5,t4-t5);cross_count++;}}
		if (to_cross6) {if (to_cross9){addnormal += Vector3.Cross(t6-t5,t9-t5);cross_count++;}}
		if (to_cross7) {addnormal += Vector3.Cross(t8-t5,t7-t5);cross_count++;}
		if (to_cross9) {addnormal += Vector3.Cross(t9-t5,t8-t5);cross_count++;}
		
		normal.normal = (addnormal / cross_count).normalized;
		
		normal.normal *= -1;
		
		if (to_cross4)
			
		{height1 = t4.y;}
		else height1 = t5.y;
		
		if (to_cross6)
			
		{height2 = t6.y;}
		else height2 = t5.y;
		
		Vector4 tangent = new Vector4(0 - space, height2 - height1, 0.0f, 0.0f - space);
		normal.tangent = tangent.normalized;
		
		return normal;
	}
	
	/// <summary>
	/// Fills each terrain's neighbor indices from its tile coordinates and stores its own position
	/// in terrains as both neighbor.self and index; entries whose terrain is null are skipped and
	/// keep their earlier values.
	/// </summary>
	public virtual void set_terrains_neighbor(){
		int n;
		for(int i = 0; i < terrains.Count; i++) {
			if (terrains[i].terrain != null){
				// The left tile is at tile_x - 1 and the top tile at tile_z - 1; the right and
				// bottom tiles use +1 in the same axes.
				n = search_tile((int)(terrains[i].tile_x - 1),(int)terrains[i].tile_z);
				if (n != -1){
					terrains[i].neighbor.left = n;
				}else{
					terrains[i].neighbor.left = -1;
				}
				
				n = search_tile((int)terrains[i].tile_x,(int)(terrains[i].tile_z - 1));
				if (n != -1){
					terrains[i].neighbor.top = n;
				}else{
					terrains[i].neighbor.top = -1;
				}
				
				n = search_tile((int)(terrains[i].tile_x + 1),(int)terrains[i].tile_z);
				if (n != -1){
					terrains[i].neighbor.right = n;
				}else{
					terrains[i].neighbor.right = -1;
				}
				
				n = search_tile((int)terrains[i].tile_x,(int)(terrains[i].tile_z + 1));
				if (n != -1){
					terrains[i].neighbor.bottom = n;
				}else{
					terrains[i].neighbor.bottom = -1;
				}
				
				// Diagonals combine both offsets: bottom_right (+1, +1), bottom_left (-1, +1),
				// top_right (+1, -1), top_left (-1, -1).
				n = search_tile((int)(terrains[i].tile_x + 1),(int)(terrains[i].tile_z + 1));
				if (n != -1){
					terrains[i].neighbor.bottom_right = n;
				}else{
					terrains[i].neighbor.bottom_right = -1;
				}
				
				n = search_tile((int)(terrains[i].tile_x - 1),(int)(terrains[i].tile_z + 1));
				if (n != -1){
					terrains[i].neighbor.bottom_left = n;
				}else{
					terrains[i].neighbor.bottom_left = -1;
				}
				
				n = search_tile((int)(terrains[i].tile_x + 1),(int)(terrains[i].tile_z - 1));
				if (n != -1){
					terrains[i].neighbor.top_right = n;
				}else{
					terrains[i].neighbor.top_right = -1;
				}
				
				n = search_tile((int)(terrains[i].tile_x - 1),(int)(terrains[i].tile_z - 1));
				if (n != -1){
					terrains[i].neighbor.top_left = n;
				}else{
					terrains[i].neighbor.top_left = -1;
				}
				
				// The border normal methods index the vertex list with index and these neighbor
				// values, so they rely on this loop having run over the same terrains order.
				terrains[i].neighbor.self = i;
				terrains[i].index = i;
			}
		}
	}
}
