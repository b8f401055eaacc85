/*
 * Streams an endless downward level around a target object: prefab blocks are stacked one below
 * another, and pooled wall pieces on both sides of a trench are reshaped as the target sinks.
 * Start sizes the wall pools from the threshold window and builds the first pieces. Update then
 * compares the oldest block, the newest block and each side's contour tracker with the window
 * around the target. It destroys blocks that rise above the window and generates a block or wall
 * piece when the next spawn point is still inside it. Wall pieces are reused round-robin, and each
 * side's tracker carries the contour from one piece to the next.
 */
using UnityEngine;
using System.Collections.Generic;

namespace QualaVik
{
    public class Cycle : MonoBehaviour
    {
        public Threshold threshold;
        public Generation generation;
        public DiveyTerrain terrain;

        public bool useBlockGeneration = true;
        public bool useTerrainGeneration = true;
        
        #region Initialization
        void Start()
        {
            // Pool sizes must be set before terrain.Init, which raises them to at least 3 and
            // instantiates that many pieces per side. With upY 20, downY 40 and wallHeight 20 this
            // gives ceil(60 / 20) + 1 = 4.
            if (useTerrainGeneration)
            {
                // determine how many pieces of wall to instantiate for a contour path to look seamless
                terrain.countLeft = Mathf.CeilToInt((threshold.upY + threshold.downY) / terrain.wallLeft.wallHeight) + 1;
                terrain.countRight = Mathf.CeilToInt((threshold.upY + threshold.downY) / terrain.wallRight.wallHeight) + 1;
            
                terrain.Init();

                // One piece per side is built at once; Update builds the rest.
                terrain.GenerateNextLeft();
                terrain.GenerateNextRight();
            }

            if (useBlockGeneration)
            {
                // Init creates the block list and loads the first depth tree, so it must run
                // before any GenerateNext or block access.
                generation.Init();

                generation.GenerateNext();
            }
        }
        #endregion
        
        #region Recurring
        void Update()
        {
            if (useBlockGeneration)
            {
                // The oldest block is destroyed once its bottom rises past target y + upY, at most
                // one block per frame.
                if (generation.topBlock.bottom.y >= threshold.up)
                {
                    generation.DestroyTopBlock();
                }
                // A block is added while the newest block's bottom is still at or above target y -
                // downY, one per frame, so the column keeps pace with a sinking target.
                if (generation.bottomBlock.bottom.y >= threshold.down)
                {
                    generation.GenerateNext();
                }
            }

            if (useTerrainGeneration)
            {
                // Each side rebuilds one pooled piece per frame while the top of its next piece
                // lies inside the window below the target.
                if (terrain.trackerLeft.nextY >= threshold.down)
                {
                    terrain.GenerateNextLeft();
                }
                if (terrain.trackerRight.nextY >= threshold.down)
                {
                    terrain.GenerateNextRight();
                }
            }
        }
        #endregion
        
        #region Helpers
        void OnDrawGizmos()
        {
            if (threshold.target != null)
            {
                // Black box: upY tall, 10 wide, centred upY / 2 above the target. The white box
                // mirrors it below with downY, outlining the window that Update tests.
                Vector3 pos = Vector3.up * 0.5f * threshold.upY + threshold.target.transform.position;
                Gizmos.color = Color.black;
                Gizmos.DrawWireCube(pos, new Vector3(10, threshold.upY, 0));
            
                pos = Vector3.down * 0.5f * threshold.downY + threshold.target.transform.position;
                Gizmos.color = Color.white;
                Gizmos.DrawWireCube(pos, new Vector3(10, threshold.downY, 0));
            }
        }
        #endregion
        
        [System.Serializable]
        public class Threshold
        {
            public GameObject target;
            public float upY = 20;
            public float downY = 40;

            /// <summary>
            /// Destruction line; it follows the target. With the target at y -50 and upY 20 it is
            /// -30.
            /// </summary>
            public float up
            {
                get { return target.transform.position.y + upY; }
            }
            /// <summary>
            /// Generation continues until the spawn point drops below this. With the target at -50
            /// and downY 40 it is -90.
            /// </summary>
            public float down
            {
                get { return target.transform.position.y - downY; }
            }
        }
        
        [System.Serializable]
        public class Generation
        {
            /// <summary>
            /// Ordered by depth; each entry's before is the depth at which the following entry
            /// takes over.
            /// </summary>
            public TreeByDepth[] treeByDepth;

            [HideInInspector]
            public List<WorldBlock> blocks;
            [HideInInspector]
            public Vector3 nextPos;
            
            private GenTree _currentTree;          
            /// <summary>
            /// Starts at 0 and only grows, so trees are never revisited.
            /// </summary>
            private int _treeIndex;

            #region Initialization
            public void Init()
            {
                _currentTree = treeByDepth[_treeIndex].tree;
                _currentTree.Init();

                blocks = new List<WorldBlock>();
            }
            #endregion

            #region Accessors
            /// <summary>
            /// Blocks are appended at the end and removed from the front, so index 0 is the oldest
            /// and highest block and the last index is the newest.
            /// </summary>
            public WorldBlock topBlock
            {
                get { return blocks[0]; }
            }
            public WorldBlock bottomBlock
            {
                get { return blocks[blocks.Count - 1]; }
            }
            #endregion

            #region Recurring
            public void GenerateNext()
            {
                // Advances to the next tree once the spawn point is below -before, at most one
                // step per call; e.g. before 100 and nextPos.y -105 advances. The last entry is
                // never left.
                if (_treeIndex < treeByDepth.Length - 1 && nextPos.y <= treeByDepth[_treeIndex].before * -1)
                {
                    _currentTree = treeByDepth[++_treeIndex].tree;
                    _currentTree.Init();
                }

                WorldBlock original = _currentTree.GetOne().GetComponent<WorldBlock>();

                WorldBlock clone = Instantiate(original, nextPos, Quaternion.identity) as WorldBlock;
                blocks.Add(clone);

                // The next block starts at this block's bottom, so blocks stack without gaps.
                nextPos = bottomBlock.bottom;
            }
            
            public void DestroyTopBlock()
            {
                WorldBlock block = blocks[0];
                blocks.RemoveAt(0);
                Destroy(block.gameObject);
            }
            #endregion

            [System.Serializable]
            public class TreeByDepth
            {
                public float before;
                public GenTree tree;
            }
        }
        
        [System.Serializable]
        public class DiveyTerrain
        {
            public PolyMeshDivey polyMeshDivey;
            public Wall wallLeft;
            public Wall wallRight;
            public Edge edgeLeft;
            public Edge edgeRight;
            public Deco decoLeft;
            public Deco decoRight;
            
            [HideInInspector]
            public List<PolyMeshDivey> _polyMeshRight;
            [HideInInspector]
            public List<PolyMeshDivey> _polyMeshLeft;
            [HideInInspector]
            public List<PathMesh> _pathMeshLeft;
            [HideInInspector]
            public List<PathMesh> _pathMeshRight;
            
            /// <summary>
            /// Replaced in Init; each side keeps its own contour position, curve parity and pool
            /// slot.
            /// </summary>
            public WallContourTracker trackerLeft;
            public WallContourTracker trackerRight;
            
            /// <summary>
            /// Cycle.Start overwrites these when terrain generation is on.
            /// </summary>
            public int countLeft = 3;
            public int countRight = 3;
            
            [Range(5, 50)]
            public float trenchSpacing = 10;
            
            public enum Side { LEFT, RIGHT };

            #region Initialization
            public void Init()
            {
                _polyMeshRight = new List<PolyMeshDivey>();
                _polyMeshLeft = new List<PolyMeshDivey>();
                _pathMeshLeft = new List<PathMesh>();
                _pathMeshRight = new List<PathMesh>();

                trackerLeft = new WallContourTracker();
                trackerRight = new WallContourTracker();

                // Pool instances are rotated 180 degrees about Y, which mirrors local x, so the
                // left contour is built at positive local x and the right at negative.
                trackerLeft.nextX = trenchSpacing / 2;
                trackerRight.nextX = trenchSpacing / 2 * -1;
                
                countLeft = countLeft < 3 ? 3 : countLeft;
                countRight = countRight < 3 ? 3 : countRight;

                // Disabled on the prefab so each clone starts with its collider off until Generate
                // has shaped it.
                polyMeshDivey.GetComponent<PolygonCollider2D>().enabled = false;

                for (int i = 0; i < countLeft; i++)
                {
                    _polyMeshLeft.Add(Instantiate(polyMeshDivey, Vector3.zero, Quaternion.Euler(0, 180, 0)) as PolyMeshDivey);
                    _pathMeshLeft.Add(Instantiate(edgeLeft.pathMesh, Vector3.zero, Quaternion.Euler(0, 180, 0)) as PathMesh);
                }
                
                for (int i = 0; i < countRight; i++)
                {
                    _polyMeshRight.Add(Instantiate(polyMeshDivey, Vector3.zero, Quaternion.Euler(0, 180, 0)) as PolyMeshDivey);
                    _pathMeshRight.Add(Instantiate(edgeRight.pathMesh, Vector3.zero, Quaternion.Euler(0, 180, 0)) as PathMesh);
                }

                // The first decoration height is a positive random gap above the starting contour
                // at y 0.
                decoLeft.nextSpawnHeight = Random.Range(decoLeft.minDistanceBetweenDeco, decoLeft.maxDistanceBetweenDeco);
                decoRight.nextSpawnHeight = Random.Range(decoRight.minDistanceBetweenDeco, decoRight.maxDistanceBetweenDeco);
            }
            #endregion
            
            #region Primary
            public void GenerateNextLeft()
            {
                // Builds in the current slot, then wraps the index. With countLeft 4 the slots go
                // 0, 1, 2, 3, 0, so the oldest, highest piece is reshaped below the lowest one.
                Generate(Side.LEFT, trackerLeft.nextIndex++);
                trackerLeft.nextIndex = trackerLeft.nextIndex < countLeft ? trackerLeft.nextIndex : 0;
            }
            public void GenerateNextRight()
            {
                Generate(Side.RIGHT, trackerRight.nextIndex++);
                trackerRight.nextIndex = trackerRight.nextIndex < countRight ? trackerRight.nextIndex : 0;
            }
            /// <summary>
            /// Reshapes one pooled piece into the next wallHeight of contour below tracker.nextY,
            /// then builds its edge strip, mesh and collider, advances the tracker and refreshes
            /// that side's decorations. Key points run down the contour, then two back corners
            /// close the polygon; curvePoints and isCurve stay the same length as keyPoints.
            /// </summary>
            public void Generate(Side side, int index)
            {
                Wall wall = side == Side.RIGHT ? wallRight : wallLeft;
                Edge edge = side == Side.RIGHT ? edgeRight : edgeLeft;
                PolyMeshDivey polyMesh = side == Side.RIGHT ? _polyMeshRight[index] : _polyMeshLeft[index];
                PathMesh pathMesh = side == Side.RIGHT ? _pathMeshRight[index] : _pathMeshLeft[index];
                WallContourTracker tracker = side == Side.RIGHT ? trackerRight : trackerLeft;
                Deco deco = side == Side.RIGHT ? decoRight : decoLeft;

                // The collider stays off while the shape is rebuilt and is turned back on once
                // UpdateCollider has the new points.
                polyMesh.GetComponent<PolygonCollider2D>().enabled = false;

                // Inverted: a higher wall.curveDetail is stored as a lower value on the mesh.
                polyMesh.curveDetail = 1 - wall.curveDetail;

                polyMesh.keyPoints.Clear();
                polyMesh.curvePoints.Clear();
                polyMesh.isCurve.Clear();

                polyMesh.GetComponent<MeshRenderer>().material = wall.material;

                // Writes back to the shared config so each piece has at least one segment, i.e.
                // two key points.
                wall.curveCountInOnePiece = wall.curveCountInOnePiece < 1 ? 1 : wall.curveCountInOnePiece;

                // Negative, so each piece extends downward from tracker.nextY.
                float height = wall.wallHeight * -1;
                float horizontalSpawn = trenchSpacing / 2;
                Vector3 horizontalVariation = Vector3.right;
                Vector3 horizontalVariationInverse = Vector3.left;
                float width = wall.wallThickness;
                float xVariation = wall.xVariation;
                float y = tracker.nextY;
                float x = tracker.nextX;
                float storedX = 0;

                // The right wall mirrors the left in x: spawn line, bulge direction, thickness and
                // jitter all change sign.
                if (side == Side.RIGHT)
                {
                    horizontalSpawn *= -1;
                    horizontalVariation *= -1;
                    horizontalVariationInverse *= -1;
                    width *= -1;
                    xVariation *= -1;
                }

                // Key point spacing down the piece: running gaps of 0.05 plus up to yVariation,
                // divided by the total so the list runs 0 to 1. E.g. gaps 0.1, 0.05, 0.15 give 0,
                // 0.1, 0.15, 0.3, then 0, 0.33, 0.5, 1; times height -20 these are offsets 0,
                // -6.7, -10, -20.
                float[] yPositions = new float[wall.curveCountInOnePiece + 1];
                float sum = 0;

                yPositions[0] = 0;
                for (int i = 1; i < yPositions.Length; i++)
                {
                    yPositions[i] = yPositions[i - 1] + 0.05f + Random.Range(0, wall.yVariation);
                    sum = yPositions[i];
                }
                for (int i = 0; i < yPositions.Length; i++)
                {
                    yPositions[i] /= sum;
                }

                // The first point reuses the previous piece's last x so the contour joins. Later
                // points sit at horizontalSpawn plus or minus xVariation. storedX ends as the last
                // point's x, because x is replaced only after being stored.
                for (int i = 0; i < wall.curveCountInOnePiece + 1; i++)
                {
                    polyMesh.keyPoints.Add(new Vector3(x, y + yPositions[i] * height, wall.zDepth));

                    storedX = x;

                    x = horizontalSpawn + Mathf.Sign(Random.Range(-1f, 1f)) * xVariation;
                }

                for (int i = 0; i < polyMesh.keyPoints.Count - 1; i++)
                {
                    Vector3 pivot1 = polyMesh.keyPoints[i];
                    Vector3 pivot2 = polyMesh.keyPoints[i + 1];

                    // The midpoint of each segment is pushed sideways by 0.75 to 1 times
                    // curveStrength. The direction alternates with tracker.curveInOut, which
                    // carries over between pieces, so bulges keep alternating across joins.
                    Vector3 mid = (pivot1 + pivot2) / 2 + ((tracker.curveInOut++ % 2) == 0 ? horizontalVariation : horizontalVariationInverse) * Random.Range(0.75f, 1f) * wall.curveStrength;

                    polyMesh.curvePoints.Add(mid);
                    polyMesh.isCurve.Add(true);
                }

                // The last contour point has no following segment, so it gets a placeholder that
                // keeps the lists equal in length.
                polyMesh.curvePoints.Add(Vector3.zero);
                polyMesh.isCurve.Add(false);

                // Left edges flip UVs and negate the offset to match the mirrored geometry.
                pathMesh.flipUV = side == Side.LEFT;

                pathMesh.thickness = edge.thickness;
                pathMesh.offset = edge.offset * (side == Side.LEFT ? -1 : 1);
                pathMesh.zDepth = wall.zDepth + edge.zDepth;

                pathMesh.tiling = edge.uvTiling;

                // Edge points are taken while keyPoints hold only the contour, before the back
                // corners are appended.
                pathMesh.Generate(polyMesh.GetEdgePoints());

                // Back corners at horizontalSpawn + width, bottom then top, spanning y -
                // wallHeight to y. new bool[2] yields two false flags, so these points are not
                // treated as curves.
                polyMesh.keyPoints.AddRange(new Vector3[2] { new Vector3(horizontalSpawn + width, y + -1 * wall.wallHeight, wall.zDepth), new Vector3(horizontalSpawn + width, y, wall.zDepth) });
                polyMesh.curvePoints.AddRange(new Vector3[2] { Vector3.zero, Vector3.zero });
                polyMesh.isCurve.AddRange(new bool[2]);

                polyMesh.BuildMesh();
                polyMesh.UpdateCollider(polyMesh.keyPoints);
                
                polyMesh.GetComponent<PolygonCollider2D>().enabled = true;

                // The next piece starts where this one ended: y - wallHeight equals the last key
                // point's y, and storedX is its x.
                tracker.nextY -= wall.wallHeight;
                tracker.nextX = storedX;

                // Decorations beside the piece being reused, until now the highest, are destroyed
                // with its old shape.
                float liveTop = y + ((side == Side.RIGHT ? countRight : countLeft) - 1) * wall.wallHeight;
                // spawned is in descending y because decorations are added as nextSpawnHeight
                // falls, so trimming from the front is enough. E.g. count 4, wallHeight 20, y -80:
                // liveTop is -20.
                while (deco.spawned.Count > 0 && deco.spawned[0].position.y > liveTop)
                {
                    Destroy(deco.spawned[0].gameObject);
                    deco.spawned.RemoveAt(0);
                }

                // Spawn Deco
                while (deco.nextSpawnHeight > tracker.nextY)
                {
                    // The int overload of Random.Range excludes its upper bound, so every piece
                    // index can be chosen and none lies past the end.
                    Deco.DecoPiece decoPiece = deco.decoPieces[Random.Range(0, deco.decoPieces.Length)];
                    // The result lies between 1 - scaleVariation and 1 + scaleVariation.
                    float scale = 1 - Random.Range(-deco.scaleVariation, deco.scaleVariation);
                    
                    Vector3 spawnPosition;
                    spawnPosition.x = Random.Range(deco.minPositionOnXAxis, deco.maxPositionOnXAxis);
                    // The object is centred half its height above nextSpawnHeight, so its base
                    // sits on that height.
                    spawnPosition.y = deco.nextSpawnHeight + decoPiece.objectHeight / 2;
                    spawnPosition.z = decoPiece.zDepth;

                    // Spots centred at -1 or higher, near the starting surface, are skipped but
                    // still use up height.
                    if (spawnPosition.y < -1)
                    {
                        Transform newDeco = Instantiate(decoPiece.spawnThis, spawnPosition, Quaternion.identity) as Transform;
                        deco.spawned.Add(newDeco);
                        
                        Vector3 newScale = newDeco.localScale;
                        if (side == Side.RIGHT)
                        {
                            // Right-side decorations are mirrored by negating x scale.
                            newScale.x *= -1.0f;
                        }
                        
                        newDeco.localScale = newScale * scale;
                    }
                    // Steps down by half the scaled height plus a random gap. The loop repeats
                    // until the spawn height is below the new contour bottom.
                    deco.nextSpawnHeight -= decoPiece.objectHeight / 2 * scale + Random.Range(deco.minDistanceBetweenDeco, deco.maxDistanceBetweenDeco);
                }
            }
            #endregion
            
            [System.Serializable]
            public class Wall
            {
                public float zDepth;

                public Material material;

                public float wallThickness = 5; // horizontal
                public float wallHeight = 20; // vertical

                public int curveCountInOnePiece = 3; // resolution of walls

                [Range(0, 2)]
                public float xVariation = 0.5f; // spawning position variation

                [Range(0, 2)]
                public float yVariation = 0.1f; // spacing between each wall height

                [Range(0.05f, 1)]
                public float curveStrength = 0.2f; // strength of the curvature

                [Range(0.05f, 0.95f)]
                public float curveDetail = 0.5f;
            }
            
            [System.Serializable]
            public class Edge 
            {
                /// <summary>
                /// Prefab cloned into each side's edge pool; Generate overwrites its settings for
                /// each piece.
                /// </summary>
                public PathMesh pathMesh;

                [Range(-2, 2)]
                public float offset;
                [Range(-2, 2)]
                public float zDepth = 0;
                [Range(0.05f, 4)]
                public float thickness = 1;

                [Range(0.05f, 0.95f)]
                public float uvTiling = 0.1f;
            }

            [System.Serializable]
            public class Deco
            {
                public DecoPiece[] decoPieces;
    
                [HideInInspector]
                public float nextSpawnHeight;
                [HideInInspector]
                public List<Transform> spawned = new List<Transform>();

                [Range(-30, 30)]
                public float maxPositionOnXAxis;
                [Range(-30, 30)]
                public float minPositionOnXAxis;
                [Range(0, 30)]
                public float minDistanceBetweenDeco;
                [Range(0, 30)]
                public float maxDistanceBetweenDeco;
                [Range(0, 0.95f)]
                public float scaleVariation;
    
                [System.Serializable]
                public class DecoPiece
                {
                    public Transform spawnThis;
                    public float objectHeight;
                    public float zDepth;
                }
            }

            /// <summary>
            /// Per-side state carried between pieces: nextY is the top of the next piece, nextX the
            /// x of its first key point, curveInOut a running parity for bulge direction, and
            /// nextIndex the pool slot to reuse.
            /// </summary>
            public class WallContourTracker
            {
                public float nextY;
                public float nextX;
                public int curveInOut;
                public int nextIndex;
            }
        }
    }

}
