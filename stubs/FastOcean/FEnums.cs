// Stand-in for the water asset's quality and mode enums.
namespace FastOcean
{
    public enum eFBlendMode { None, Alpha }
    public enum eFUnderWaterMode { None, Simple }
    public enum eFSDQuality { Low, Medium, High }
    public enum eFShaderMode { Low, Medium, High }
    public enum eFFTResolution { Small, Medium, Large }
    public enum eFRWQuality { Low, Medium, High }
}
