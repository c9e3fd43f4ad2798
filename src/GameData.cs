/*
 * A single shared store for one match: the maze layout and sizes, the built map, positions derived
 * from it, recorded wall materials, the opponent's profile and progress flags. It is created
 * lazily on first access to instance. Its setters store exactly what they are given, arrays by
 * reference, without checks. Values written by the map builder (open cells, path, finish,
 * materials) are read back later by enemies and scene setup.
 */
using UnityEngine;
using DopplerInteractive.TidyTileMapper.LevelGeneration;

public class GameData {


    /// <summary>
    /// Null until the first read of instance.
    /// </summary>
    static GameData s_instance = null;


    public static GameData instance {

        get{

            // Created and initialised on first use only; later reads return the same object.
            if (s_instance == null) {

                s_instance = new GameData ();
                s_instance.init ();

            }

            return s_instance;
        }
    }

    /// <summary>
    /// Resets the play flags and clears DinosaurTypes; every other field keeps its value. The
    /// getter calls it once on creation, so calling it again between matches clears only these
    /// fields.
    /// </summary>
    public void init(){
        isPlaying = false;
        isWin = false;
        isPlayerEnterMaze = false;
        isOtherEnterMaze = false;
        isGameOver = false;
        DinosaurTypes = null;
    }




    int backGroundType;
    int weatherType;

    string mapName;
    Vector3 tileSize;
    /// <summary>
    /// Indexed [column, row]; true marks an open cell, as CreateMap reads it.
    /// </summary>
    bool[,] mazeData;
    /// <summary>
    /// Stored next to mazeData with no check that the two, along with mazex and mazey, describe the
    /// same grid.
    /// </summary>
    bool[] oneDimensionMazeData;
    MazeGenerator.MazeType mazeType;
    BlockMap.GrowthAxis growthAxis;


    int width;
    int height;
    /// <summary>
    /// startIdx and finishIdx are row numbers. SetEntryBox places the start at column 0 and the
    /// finish at column mazex - 1 for MultiType 0, and the other way round otherwise.
    /// </summary>
    int startIdx;
    int finishIdx;
    int mazex;
    int mazey;  

    /// <summary>
    /// The map returned by CreateMap is not stored automatically; it has to be handed over with
    /// SetMap.
    /// </summary>
    BlockMap map;
    Material mat;
    int entryFee;
    Texture2D opProfileImg;
    string opProfileName;
    Texture opCountryImg;
    string opCountryCode;



    /// <summary>
    /// Grid coordinates of open cells, written by CreateMap in row-by-row order.
    /// emptyBlocksPosition holds the matching world positions in the same order once
    /// SetEmptyBlocksPosition has run, and EnemyControl.Init reads it.
    /// </summary>
    Vector2[] emptyBlocksCoord;
    Vector3[] emptyBlocksPosition;

    /// <summary>
    /// World positions from SetMapPath, one per step of the path.
    /// </summary>
    Vector3[] mapPathPosition;
    /// <summary>
    /// Set by SetEntryBox to the finish box's world position.
    /// </summary>
    Vector3 finishPosition;

    /// <summary>
    /// One 0 or 1 entry per wall renderer in scan order, written by the random SetMaterialBlock so
    /// that the replaying overload can reproduce the same look.
    /// </summary>
    int[] matTypes;

    int singleMapIndex;
    int multiMapIndex;

    Vector3 singleCeremonyCameraPosition;

    int enemyCountRange;
    int gameMode;
    bool isWin;
    bool isPlaying;
    int totalGold;
    int totalGem;

    bool isConnect;

    bool isPlayerEnterMaze;
    bool isOtherEnterMaze;

    bool isGameOver;

    /// <summary>
    /// Null after init until SetDinosaurTypes is called.
    /// </summary>
    int[] DinosaurTypes;

    /// <summary>
    /// Takes everything about a maze in one call. Fields it doesn't take, such as map, matTypes and
    /// the derived positions, keep their previous values and must be set separately.
    /// </summary>
    public void SetGameData(string mapName, Vector3 tileSize , int width, int height, int startIdx, int finishIdx, BlockMap.GrowthAxis growthAxis , MazeGenerator.MazeType mazeType , bool[,] mazeData, int backGroundType, bool[] oneDimensionMazeData, int mazex, int mazey, int weatherType){
        this.mapName = mapName;
        this.tileSize = tileSize;
        this.width = width;
        this.height = height;
        this.startIdx = startIdx;
        this.finishIdx = finishIdx;
        this.growthAxis = growthAxis;
        this.mazeType = mazeType;
        this.mazeData = mazeData;
        this.backGroundType = backGroundType;
        this.oneDimensionMazeData = oneDimensionMazeData;
        this.mazex = mazex;
        this.mazey = mazey;
        this.weatherType = weatherType;


    }

    /// <summary>
    /// Returns null until SetMap has been called; SetEntryBox, SetEmptyBlocksPosition and
    /// SetMapPath all depend on it being set.
    /// </summary>
    public BlockMap GetMap() {

        if (map == null) {
        }

        return map;
    }
    public void SetMap (BlockMap map) {
        this.map = map;
    }

    public string GetMapName() {
        return mapName;
    }
    public void SetMapName (string mapName) {

        this.mapName = mapName;
    }

    public bool[,] GetMazeData() {

        if (mazeData == null) {
        }

        return mazeData;

    }
    public void SetMazeData(bool[,] data) {
        mazeData = data;
    }


    public MazeGenerator.MazeType GetMazeType() {
        return mazeType;
    }

    public void SetMazeType(MazeGenerator.MazeType type) {
        mazeType = type;
    }
    public BlockMap.GrowthAxis GetGrowAxis() {
        return growthAxis;
    }
    public void SetGrowAxis(BlockMap.GrowthAxis type) {
        growthAxis = type;
    }

    public Vector3 GetTileSize() {
        return tileSize;
    }
    public void SetTileSize(Vector3 size) {
        tileSize = size;
    }

    public int GetWidth() {
        return width;
    }
    public void SetWidth(int value) {
        width = value;
    
    }

    public int GetHeight() {
        return height;
    }
    public void SetHeight(int value) {
        height = value;
    }

    public int GetStartIdx() {
        return startIdx;
    }
    public void SetStartIdx(int value) {
        startIdx = value;
    }

    public int GetFinishIdx() {
        return finishIdx;
    }
    public void SetFinishIdx(int value) {
        finishIdx = value;
    }

    public Vector3 GetFinishPosition(){
        return finishPosition;
    }

    public void SetFinishPosition(Vector3 pos){
        finishPosition = pos;
    }


    public int GetBackGoundType () {
        return backGroundType;
    }

    public void SetBackGoundType(int value){
    
        backGroundType = value;
    }


    public int GetWeatherType(){
        return weatherType;
    }

    public void SetWeatherType(int value){

        weatherType = value;
    }


    public bool[] GetOneDimensionMazeData() {
        if ( oneDimensionMazeData == null) {


        }
        return oneDimensionMazeData;
    }
    public void SetOneDimensionMazeData(bool[] data) {
        oneDimensionMazeData = data;
    }

    public int GetMazeX() {
        return mazex;
    }
    public void SetMazeX(int value) {
        mazex = value;

    }

    public int GetMazeY() {
        return mazey;
    }
    public void SetMazeY(int value) {
        mazey = value;

    }

    public Vector2[] GetEmptyBlocksCoord(){
        return emptyBlocksCoord;
    }

    public void SetEmptyBlocksCoord(Vector2[] array){
        emptyBlocksCoord = array;
    }

    public Vector3[] GetEmptyBlocksPosition(){
        return emptyBlocksPosition;
    }

    public void SetEmptyBlocksPosition(Vector3[] array){
        emptyBlocksPosition = array;
    }

    public Vector3[] GetMapPathPosition(){

        return mapPathPosition;

    }
    public void SetMapPathPosition(Vector3[] array){

        mapPathPosition = array;
    }


    public int[] GetMatTypes(){
        return matTypes;
    }

    public void SetMatTypes(int[] array){

        matTypes = array;
    }

    public int[] GetDinosaurTypes(){

        if (DinosaurTypes == null) {
        }

        return DinosaurTypes;
    }

    public void SetDinosaurTypes(int[] array){

        DinosaurTypes = array;

    }

    public int GetEntryFee(){
        return entryFee;
    }

    public void SetEntryFee(int value){
        entryFee = value;

    }

    public Texture2D OpProfileImg
    {
        get
        {
            return opProfileImg;
        }
        set
        {
            opProfileImg = value;
        }
    }
    public string OpProfileName
    {
        get
        {
            return opProfileName;
        }
        set
        {
            opProfileName = value;
        }
    }
    public Texture OpContryImg
    {
        get
        {
            return opCountryImg;
        }
        set
        {
            opCountryImg = value;
        }
    }
    public string OpCountryCode
    {
        get
        {
            return opCountryCode;
        }
        set
        {
            opCountryCode = value;
        }
    }

    public int SingleMapIndex
    {

        get
        {
            return singleMapIndex;
        }
        set
        {
            singleMapIndex = value;
        }

    }

    public int MultiMapIndex
    {

        get
        {
            return multiMapIndex;
        }
        set
        {
            multiMapIndex = value;
        }
    }

    public Vector3 SingleCeremonyCameraPosition
    {

        get
        {
            return singleCeremonyCameraPosition;
        }

        set
        {
            singleCeremonyCameraPosition = value;
        }
    }
    public int EnemyCountRange
    {

        get
        {
            return enemyCountRange;
        }

        set
        {
            enemyCountRange = value;
        }

    }

    public int GameMode
    {
        get
        {
            return gameMode;
        }
        set
        {
            gameMode = value;
        }
    }

    /// <summary>
    /// IsWin, IsPlaying, IsPlayerEnterMaze, IsOtherEnterMaze and IsGameOver are reset to false by
    /// init; IsConnect is not.
    /// </summary>
    public bool IsWin
    {
        get
        {
            return isWin;
        }
        set
        {
            isWin = value;
        }
    }
    public bool IsPlaying
    {
        get
        {
            return isPlaying;
        }
        set
        {
            isPlaying = value;
        }
    }

    public bool IsConnect
    {
        get
        {
            return isConnect;
        }
        set
        {
            isConnect = value;
        }
    }
    public int TotalGold
    {
        get
        {
            return totalGold;
        }
        set
        {
            totalGold = value;
        }
    }
    public int TotalGem
    {
        get
        {
            return totalGem;
        }
        set
        {
            totalGem = value;
        }
    }

    public bool IsPlayerEnterMaze
    {
        get
        {
            return isPlayerEnterMaze;
        }
        set
        {
            isPlayerEnterMaze = value;
        }
    }
    public bool IsOtherEnterMaze
    {
        get
        {
            return isOtherEnterMaze;
        }
        set
        {
            isOtherEnterMaze = value;
        }
    }

    public bool IsGameOver
    {
        get
        {
            return isGameOver;
        }
        set
        {
            isGameOver = value;
        }
    }
        

  
}
