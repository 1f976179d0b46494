namespace Assets.Sources.Scripts.Controll
{
    /// <summary>
    /// A tree shown once the climb reaches ValueForShow, with its texts in English and Russian.
    /// </summary>
    public class TreeTypesAndValue
    {
        public int ValueForShow;
        public string TreeSpriteName;
        public string TreeShowName;
        public string TreeAchivementNameEn;
        public string TreeAchivementNameRu;
        public string TreeSizeEn;
        public string TreeSizeRu;
    }
}
