namespace ZendaRa
{
    /// <summary>
    /// 界面类型：界面名（也是界面在 UIRoot 下的物体名）和界面预制体的 Resources 路径
    /// </summary>
    public class UIType
    {
        public string Name { get; private set; }

        public string Path { get; private set; }

        public UIType(string name, string path)
        {
            Name = name;
            Path = path;
        }
    }
}
