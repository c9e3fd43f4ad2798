/*
 * Builds a maze level from a boolean grid indexed [column, row], where a false cell gets a wall
 * block and a true cell stays open. Wall materials are either rolled at random and recorded in
 * GameData, or replayed from such a record. Later steps read GameData, so the built map must be
 * stored with GameData.SetMap before SetEntryBox, SetEmptyBlocksPosition and SetMapPath run. Those
 * steps place the start and finish boxes with diamond markers and turn open cells and paths into
 * world positions for other code. Static fields cache prefabs and the last finish box across
 * calls.
 */
using UnityEngine;
using DopplerInteractive.TidyTileMapper;
using DopplerInteractive.TidyTileMapper.LevelGeneration;
using DopplerInteractive.TidyTileMapper.Utilities;
using System.Collections.Generic;

public class DynamicMapController
{

    /// <summary>
    /// Loaded from Resources on the first CreateMap call and reused for every later map in the
    /// process.
    /// </summary>
    static GameObject blockPrefab;
    /// <summary>
    /// Set to the finish box each time SetEntryBox runs and returned by GetBlcokFinishPosition;
    /// null until then.
    /// </summary>
    static GameObject finishBox;
    /// <summary>
    /// Both diamond prefabs are filled lazily by LoadDiamondPrefabs and stay cached across calls.
    /// </summary>
    static GameObject diamondStartPrefab;
    static GameObject diamondFinishPrefab;


    /// <summary>
    /// Besides returning the map, this overwrites GameData's open-cell coordinate list, so
    /// SetEmptyBlocksPosition always works from the most recent call.
    /// </summary>
    public static BlockMap CreateMap(string mapName, Vector3 tileSize, int width, int height, BlockMap.GrowthAxis growthAxis, MazeGenerator.MazeType mazeType, bool[,] mazeData,int type) {

        BlockMap resultMap = BlockUtilities.CreateBlockMap (mapName, tileSize, width, height, growthAxis);


        int mazeX = mazeData.GetLength (0);
        int mazeY = mazeData.GetLength (1);
        int emptyCount = 0;

        // Unity's object-to-bool test is false for a prefab that was never loaded or has been
        // destroyed, so the load runs again in either case.
        if (!blockPrefab) {


            blockPrefab = GetStandardBlock ();

        }
        for (int y = 0; y < mazeY; y++) { // 미로 행 갯수
            


            for (int x = 0; x < mazeX; x++) { // 열 갯수

                // Open cells get no block; they are only counted so the coordinate array below can
                // be sized exactly.
                if (mazeData [x, y]) {
                    emptyCount++;
                    continue;
                }
                GameObject instBlock = Object.Instantiate (blockPrefab);
                // The prefab must carry an OrientedBlock component; GetComponent returns null
                // otherwise and the next calls fail.
                Block newbBlock = instBlock.GetComponent<OrientedBlock>();

                BlockUtilities.AddBlockToMap (resultMap, newbBlock, false, 0, false, x, y);

                BoxCollider bc = newbBlock.GetComponent<BoxCollider>();

                // The collider's transform is the block's own transform, so this stretches the
                // whole block, meshes included, to ten times its height along local Y while
                // keeping width and depth at 1.
                bc.transform.localScale = new Vector3(1f,10f,1f);



            }
        }

     

        // Runs once, after every wall has been added, rather than once per block.
        BlockUtilities.RefreshMap (resultMap);

        Vector2[] coord = new Vector2[emptyCount];
        int idx = 0;


        // Second pass in the same row-by-row order as the first, so the array fills exactly.
        // Example: a 3 by 2 maze whose only open cells are (1,0) and (0,1) yields coord = [(1,0),
        // (0,1)].
        for (int y = 0; y < mazeY; y++) { // 미로 행 갯수



            for (int x = 0; x < mazeX; x++) { // 열 갯수

                if (mazeData [x, y]) {
                    coord [idx] = new Vector2(x,y);
                    idx++;
                    continue;
                }

            }
        }

        GameData.instance.SetEmptyBlocksCoord (coord);




        return resultMap;
	}

    /// <summary>
    /// Each wall renderer gets one of the two materials of the chosen set at random. The choice (0
    /// or 1) is recorded in GameData in scan order: rows from y = 0 upward, columns left to right,
    /// then renderers in GetComponentsInChildren order. The overload below replays that list.
    /// </summary>
    public static void SetMaterialBlock(BlockMap map, bool[,] mazeData, int type) {


        int mazeX = mazeData.GetLength (0);
        int mazeY = mazeData.GetLength (1);

        Material[] blockMats = GetBlockMaterialData (type);

        int wallCount = 0;
        // Counts the false cells, giving one array slot per wall.
        for (int y = 0; y < mazeY; y++) { // 미로 행 갯수



            for (int x = 0; x < mazeX; x++) { // 열 갯수

                if (!mazeData [x, y]) {
                    wallCount++;
                }
            }
        }

        int[] matTypes = new int[wallCount];

        int cnt = 0;

        for (int y = 0; y < mazeY; y++) { // 미로 행 갯수




            for (int x = 0; x < mazeX; x++) { // 열 갯수


                if (mazeData [x, y])
                    continue;
               

                // Relies on every false cell holding an OrientedBlock, as CreateMap placed them;
                // if a block is missing, the next line throws.
                OrientedBlock block = BlockUtilities.GetBlockAt(map,x,y) as OrientedBlock;
                // The list includes the block's own transform, so a renderer on the root object is
                // painted too.
                Transform[] meshs = block.GetComponentsInChildren<Transform> ();

                for (int i = 0; i < meshs.Length; i++) {
                    Renderer renderer = meshs [i].GetComponent<Renderer> ();
                    if (renderer != null) {
                        // Random.Range with ints excludes the upper bound, so useMat is 0 or 1,
                        // matching the two entries of blockMats.
                        int useMat = Random.Range(0,2);

                        renderer.sharedMaterial = blockMats[useMat];
                        matTypes[cnt] = useMat;
                        cnt++;
                    }


                }

            }
        }

        GameData.instance.SetMatTypes (matTypes);

    }

    /// <summary>
    /// Reapplies recorded choices instead of rolling new ones. matTypes must come from the random
    /// overload on the same maze layout and block prefab, because cnt walks it in exactly the same
    /// cell and renderer order. A shorter array throws, and a mismatched one paints the wrong
    /// materials.
    /// </summary>
    public static void SetMaterialBlock(BlockMap map, bool[,] mazeData, int type, int[] matTypes) {


        int mazeX = mazeData.GetLength (0);
        int mazeY = mazeData.GetLength (1);

        Material[] blockMats = GetBlockMaterialData (type);

      
        int cnt = 0;
        for (int y = 0; y < mazeY; y++) { // 미로 행 갯수




            for (int x = 0; x < mazeX; x++) { // 열 갯수


                if (mazeData [x, y])
                    continue;


                OrientedBlock block = BlockUtilities.GetBlockAt(map,x,y) as OrientedBlock;
                Transform[] meshs = block.GetComponentsInChildren<Transform> ();

                for (int i = 0; i < meshs.Length; i++) {
                    Renderer renderer = meshs [i].GetComponent<Renderer> ();
                    if (renderer != null) {
                       
                        renderer.sharedMaterial = blockMats[matTypes[cnt]];
                        cnt++;
                    }


                }

            }
        }
      

    }

    /// <summary>
    /// Resources.Load returns null when nothing exists at that path, and the as-cast gives null for
    /// an asset that is not a GameObject.
    /// </summary>
    public static GameObject GetStandardBlock(){
    
        return (Resources.Load("Prefabs/block/Standard_Block")) as GameObject;
    }



    /// <summary>
    /// Picks an entrance row on the left edge (type "start", column 0) or the right edge ("finish",
    /// column mazex - 1); any other type also uses column 0. Rows are drawn from 1 to mazey - 2,
    /// because the int Random.Range excludes its upper bound. A row is redrawn while GetRemovable
    /// reports true, so at least one row in that range must give false or the loop never ends.
    /// </summary>
    public static int GetRemovableIndex(BlockMap map ,int mazex, int mazey, string type) {

        int result = 0;

        int x = 0;
        if (type == "start") {          
            x = 0;
        } else if (type == "finish") {
            x = mazex - 1;
        }

        bool _isRemovable = true;

        while (_isRemovable) {

          result =  Random.Range (1, mazey - 1);

          _isRemovable = GetRemovable(map,x, result, type);

        }
      
        return result;
    }
    /// <summary>
    /// Reads a grid from BlockMap.GetBlockStateFor at the cell and returns one entry of it: [2,1]
    /// for "start", [0,1] for "finish", and false for any other type. The grid must be at least 3
    /// wide and 2 tall for these reads.
    /// </summary>
    static bool GetRemovable(BlockMap map, int x ,int y , string type){

        bool result = false;


        bool[,] blockMap = map.GetBlockStateFor (x, y, 0, false);

        int originx = blockMap.GetLength (0);
        int originy = blockMap.GetLength (1);


        for (int h = 0; h < originy; h++) {

            for (int i = 0; i < originx; i++) {

                Block _block = BlockUtilities.GetBlockAt (map,x + i, y + h);
                OrientedBlock blocktag = _block as OrientedBlock;


            }
        }



        if (type == "start") {
            result = blockMap [2, 1];
        } else if (type == "finish") {
            result = blockMap [0, 1];
        }


        return result;
    }

    public static bool GetRemovableBlock(bool[,] mazeResult ,int x , int y, string type){

        bool result = false;



        int originx = mazeResult.GetLength (0);
        int originy = mazeResult.GetLength (1);

        for (int h = 0; h < originy; h++) {
            
            for (int i = 0; i < originx; i++) {
                if (mazeResult [i, h]) {
                    continue;
                }

        

            }
        }








        return result;
    }

    /// <summary>
    /// Flattens row by row, so cell [i, j] lands at j * sizeX + i. Example: in a 3 by 2 grid, [2,1]
    /// goes to index 5.
    /// </summary>
    public static bool[] ToOneDimension(bool[,] data){

        int sizeX = data.GetLength (0);
        int sizeY = data.GetLength (1);
        int num = sizeX * sizeY;

        bool[] _result = new bool[num];

        int idx = 0;
        for (int j = 0; j < sizeY; j++) {

            for (int i = 0; i < sizeX; i++) {

                _result [idx] = data [i, j];

                idx++;

            }

        }

        return _result;

    }

    /// <summary>
    /// Inverse of ToOneDimension when given the same x and y: data[k] goes to [k % x, k / x]. data
    /// needs at least x * y entries or the read throws.
    /// </summary>
    public static bool[,] TotwoDimension(bool[] data, int x, int y){



        bool[,] _result = new bool[x, y];

        int datacount = 0;
        int rowCount = 0;
        int columnCount = 0;

        for (rowCount = 0; rowCount < y; rowCount++) {

            for (columnCount = 0; columnCount < x; columnCount++) {

                _result [columnCount, rowCount] = data [datacount];

				datacount++;

            }
			columnCount = 0;


        }




        return _result;


    }
    /// <summary>
    /// type is one-based and selects a consecutive pair from the material sets: type 1 gives
    /// sets[0] and sets[1], and type 3 gives sets[4] and sets[5]. type must be at least 1, and the
    /// sets array at least 2 * type long.
    /// </summary>
    public static Material[] GetBlockMaterialData(int type){
        type = (type-1) * 2;

        Material[] blockMats = new Material[2];
        Material[] sets = MaterialSets.GetBlockMaterials ();

        blockMats [0] = sets [type];
        blockMats [1] = sets [type+1];
      

        return blockMats;
    }
    /// <summary>
    /// Leaves the target untouched when it has no Renderer.
    /// </summary>
    public static void SetBackGround(GameObject target ,Material mat){
    
        Renderer renderer = target.GetComponent<Renderer> ();
        if (renderer != null) {


            renderer.sharedMaterial = mat;
        }

    }

    /// <summary>
    /// Needs GameData to hold the map, the maze width and the start and finish rows, plus a scene
    /// object named GameMain with a Main component. With MultiType 0 the start box sits at column 0
    /// on the start row and the finish box at the last column on the finish row. Any other value
    /// swaps the two ends and sets yaw to 90 instead of -90 for both boxes.
    /// </summary>
    public static void SetEntryBox(GameObject GameSceneObjects){



        BlockMap maps = GameData.instance.GetMap ();
        int multiType = PlayerData.instance.MultiType;

        int startx = 0;
        int starty = 0;
        int finishx = 0;
        int finishy = 0;
        float yaw = 0f;

        LoadDiamondPrefabs ();

        if (multiType == 0) {

            startx = 0;
            starty = GameData.instance.GetStartIdx ();

            finishx = GameData.instance.GetMazeX () - 1;
            finishy = GameData.instance.GetFinishIdx ();

            yaw = -90;
     

        } else {

            startx = GameData.instance.GetMazeX () - 1;
            starty = GameData.instance.GetFinishIdx ();

            finishx = 0;
            finishy = GameData.instance.GetStartIdx ();

            yaw = 90;
        }




        Block block = BlockUtilities.GetBlockAt(maps,startx,starty);




        GameObject EntryBox = (GameObject)Object.Instantiate (Resources.Load ("Prefabs/StartBox"));


        // Only the block's x and z are used; the box stands at world height 0.
        EntryBox.transform.position = new Vector3 (block.transform.position.x , 0, block.transform.position.z);
        EntryBox.transform.rotation = Quaternion.Euler (0, yaw, 0);
        EntryBox.name = "StartBox";


        // The diamond marker floats 2 units above the box, tilted -90 degrees about X.
        GameObject DiaStart = (GameObject)Object.Instantiate (diamondStartPrefab, EntryBox.transform.position + new Vector3 (0, 2f, 0),
            Quaternion.Euler (-90, 0, 0));
        DiaStart.name = "DiaStart";


        block = BlockUtilities.GetBlockAt(maps,finishx,finishy);

        GameObject FinishBox = (GameObject)Object.Instantiate (Resources.Load ("Prefabs/FinishBox"));


        FinishBox.transform.position = new Vector3 (block.transform.position.x ,0, block.transform.position.z);
        FinishBox.transform.rotation = Quaternion.Euler (0, yaw, 0);
        FinishBox.name = "FinishBox";
        // Other code reads the finish location from GameData rather than from the box itself.
        GameData.instance.SetFinishPosition (FinishBox.transform.position);


        GameObject DiaFinish = (GameObject)Object.Instantiate (diamondFinishPrefab, FinishBox.transform.position + new Vector3 (0, 2f, 0),
            Quaternion.Euler (-90, 0, 0));
        DiaFinish.name = "DiaFinish";


        finishBox = FinishBox;


        Main main = GameObject.Find ("GameMain").GetComponent<Main> ();

        main.iguc.SetEntryBox (EntryBox, FinishBox );
        // Parenting comes last; assigning Transform.parent keeps world position, so the placement
        // above is preserved.
        EntryBox.transform.parent = GameSceneObjects.transform;
        FinishBox.transform.parent = GameSceneObjects.transform;
        DiaStart.transform.parent = GameSceneObjects.transform;
        DiaFinish.transform.parent = GameSceneObjects.transform;

        main.StartDia = DiaStart;
        main.FinishDia = DiaFinish;



    }


    /// <summary>
    /// Loads each prefab only while its cache is still null.
    /// </summary>
    public static void LoadDiamondPrefabs(){

        if (diamondStartPrefab == null) {

            diamondStartPrefab = Resources.Load ("Prefabs/DiamondStart") as GameObject;
        }
        if(diamondFinishPrefab == null){
            diamondFinishPrefab = Resources.Load ("Prefabs/DiamondFinish") as GameObject;
        }
    }


    public static GameObject GetBlcokFinishPosition(){
        return finishBox;
    }

    /// <summary>
    /// Converts the open-cell grid coordinates stored by CreateMap into world positions by adding
    /// the map's position to each grid position. The order is kept, and the result is stored for
    /// EnemyControl. CreateMap and GameData.SetMap must both have run first.
    /// </summary>
    public static void SetEmptyBlocksPosition(){


       

        BlockMap maps = GameData.instance.GetMap ();
        Vector3 mapPos = maps.transform.position;
        Vector2[] emptyPos = GameData.instance.GetEmptyBlocksCoord ();

        Vector3[] resultPos = new Vector3[emptyPos.Length];

        int idx = 0;

        for (int i = 0; i < emptyPos.Length; i++) {

            int x = (int)emptyPos[i].x;
            int y = (int)emptyPos[i].y;

            resultPos[idx] = BlockUtilities.GetMathematicalPosition (maps,x, y) + mapPos;

            idx++;

        }


        GameData.instance.SetEmptyBlocksPosition (resultPos);


    }

    /// <summary>
    /// Asks BlockUtilities for a path between two grid cells, reads each step's x and y as grid
    /// coordinates, and stores world positions in GameData. Unlike SetEmptyBlocksPosition, only the
    /// map's x and z are added, so the path ignores the map's height.
    /// </summary>
    public static void SetMapPath(int from_x, int from_y, int to_x, int to_y){

        BlockMap maps = GameData.instance.GetMap ();

        Vector3 mapBasispos = new Vector3 (maps.transform.position.x, 0, maps.transform.position.z);

        List<Vector3> paths = BlockUtilities.GetPath(maps, from_x, from_y, to_x, to_y);

        Vector3[] resultPath = new Vector3[paths.Count];

        for (int i = 0; i < resultPath.Length; i++) {

            resultPath [i] = BlockUtilities.GetMathematicalPosition (maps, (int)paths [i].x, (int)paths [i].y) + mapBasispos;


        }

        GameData.instance.SetMapPathPosition (resultPath);

    }
}
