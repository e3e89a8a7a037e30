/// <summary>
/// Holds one page of story script. majorID, minorID and pageID locate the page, and STORY_MAJOR_ID
/// numbers the major kinds from 1 for the opening to 6 for other special scenes. The page carries
/// its text and which side is talking. It also has head and body image names for both sides, a
/// background image name, shout, escape and tackle flags, and a BGM name. Two private enums name
/// talker and background sprite kinds. ToString lists every field for printing.
/// </summary>
public class StoryData
{
    public enum STORY_MAJOR_ID
    {
        OPENING = 1, //オープニング
        TUTORIAL = 2, //チュートリアル
        STORY = 3, //ストーリー
        BUDDHA_STORY = 4,//仏様加入時ストーリー
        ENDING = 5, //エンディング
        OTHER = 6, //その他の特殊演出
    }

    enum talkerSpriteType
    {
        Bouzu = 0,
        Butuzou = 1,
        Girl = 2,
    }

    enum backgroundSpriteType
    {
        Park = 0,
        BackgroundBlue = 1,
        BackgroundRed = 2,
    }


    //----------------ここからクラスの中身-------------------

    public int majorID;
    public int minorID;
    public int pageID;

    public string text;
    public bool isRightTalking;
    public string leftHeadImage;
    public string leftBodyImage;
    public string rightHeadImage;
    public string rightBodyImage;
    public string backgroundImage;

    public bool isShout;
    public bool useEscape;
    public bool useTackle;
    public string bgmName;

    public override string ToString()
    {
        string result = string.Empty;
        result += "majorID:" + this.majorID;
        result += ", minorID:" + this.minorID;
        result += ", pageID:" + this.pageID;
        result += ", text:" + this.text;
        result += ", isLeftTalking:" + this.isRightTalking;
        result += ", leftHeadImage:" + this.leftHeadImage;
        result += ", leftBodyImage:" + this.leftBodyImage;
        result += ", rightHeadImage:" + this.rightHeadImage;
        result += ", rightBodyImage:" + this.rightBodyImage;
        result += ", backgroundImage:" + this.backgroundImage;
        result += ", isShout:" + this.isShout;
        result += ", useEscape:" + this.useEscape;
        result += ", useTackle:" + this.useTackle;
        result += ", bgmName:" + this.bgmName;
        return result;
    }


}
