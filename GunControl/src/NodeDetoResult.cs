namespace GunControl
{
    /// <summary>
    /// The detonator test result of one tool in the tool string panel; DetoPassed stays null until
    /// a result is posted (ToolStringControl.SetDetoResult).
    /// </summary>
    public class NodeDetoResult
    {
        public bool? DetoPassed { get; set; }
        public short DetoOhms { get; set; }
        public string DetoError { get; set; }
        public string DetoText { get; set; }
        public float Voltage { get; set; }
    }
}
