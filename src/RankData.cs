/// <summary>
/// Holds one rank's id, name and explanation; ToString joins the three as labelled pairs for
/// printing.
/// </summary>
public class RankData {

	public int rankID;
	public string rankName;
	public string explainText;

    public RankData()
    {

    }

	public override string ToString () {
		string _r = string.Empty;
		 _r += "rankID:" + this.rankID;
		 _r += ", rankName:" + this.rankName;
		 _r += ", explainText:" + this.explainText;
		return _r;
	}
}
