/*
 * Keeps one player profile in memory and persists it as a single XML file under
 * Application.persistentDataPath, stored with its characters reversed and then Base64-encoded. The
 * private constructor, run once through the static instance, either creates an empty profile file
 * or loads the existing one with readXML, which also pushes settings and achievements into the
 * ChoixPlayer, RefStateGame, AccelSensibility and AchievmentMgr singletons. Most setters change a
 * field and then call majState, which rebuilds the whole document from fields and those same
 * singletons. Before overwriting the file, majState copies the previous save to profil_old.xml,
 * and readXML falls back to that copy when the main file cannot be parsed.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Reached only through Instance; every field below lives in memory between saves, and each save
/// rewrites all of them together.
/// </summary>
public class DataPlayer {
	private int bestScore2PLvl1;
	private int bestScore2PLvl2;
	private int bestScore2PLvl3;
	private int bestScoreLvl1;
	private int bestScoreLvl2;
	private int bestScoreLvl3;
	private int bestDistanceLvl1;
	private int bestDistanceLvl2;
	private int bestDistanceLvl3;
	private int bestDistance2PLvl1;
	private int bestDistance2PLvl2;
	private int bestDistance2PLvl3;

	private bool tutoIsDone;

	private bool level2Unlocked;
	private bool level3Unlocked;
	private bool hasBoughtWithRealMoney; 

	/// <summary>
	/// Holds no duplicates: both setItemBougth and the ItemBought branch of readXML check Contains
	/// before adding.
	/// </summary>
	private List<int> listItemBought;

	/// <summary>
	/// Starting count for a profile that has no Banane node; a loaded Banane value replaces it.
	/// </summary>
	private int nbBanane = 20000;
	/// <summary>
	/// Set for the duration of majState so that a call made while a save is running returns without
	/// saving.
	/// </summary>
	private bool isInWriting;

	private bool FB_IS_CLICKED;
	private bool DORNEZA_PAD_IS_USED;
	
	/// <summary>
	/// A new profile file holds only an empty dataPlayer root, encoded the same way majState
	/// encodes, so every field keeps its initial value until the first save.
	/// </summary>
	private DataPlayer () {
		listItemBought = new List<int>();
		if(!System.IO.File.Exists(Application.persistentDataPath+"/profil.xml")){
			StreamWriter sw = new StreamWriter(Application.persistentDataPath+"/profil.xml");
			string text="<?xml version='1.0' encoding='utf-8'?><dataPlayer></dataPlayer>";
			char[] charArray = text.ToCharArray();
			Array.Reverse(charArray);
			text = new string(charArray);
			var textBytes = System.Text.Encoding.UTF8.GetBytes(text);
			text = System.Convert.ToBase64String(textBytes);
			sw.Write(text);
			sw.Close();
		}
		else{
			// Runs during the static initialisation of DataPlayer, so the singletons that readXML
			// calls are first touched here.
			readXML("/profil.xml");
		}
	}

	private static readonly DataPlayer instance = new DataPlayer();

	/// <summary>
	/// Decodes in the opposite order to majState: Base64 to UTF-8 text, then reverses the
	/// characters back. For example, a stored "&gt;/a&lt;" reverses to "&lt;a/&gt;". Each known
	/// child of the root then sets one field or pushes a value into another singleton; unknown
	/// names are ignored.
	/// </summary>
	private void readXML(string nameFile){
		var reader = new StreamReader(Application.persistentDataPath+nameFile);
		var XMLfile = reader.ReadToEnd();
		try{
			var textBytes = System.Convert.FromBase64String(XMLfile);
			var text = System.Text.Encoding.UTF8.GetString(textBytes);
			char[] charArray = text.ToCharArray();
			Array.Reverse(charArray);
			text = new string(charArray);
			XmlDocument XMLdoc = new XmlDocument();
			// With no resolver, LoadXml does not fetch external resources named in the document.
			XMLdoc.XmlResolver = null;
			XMLdoc.LoadXml(text); // load the file.
			XmlNode root = XMLdoc.DocumentElement;
			reader.Close();
			XmlNodeList xnlist = root.ChildNodes;
			// Flag elements such as REAL_MONEY or TutoDone only ever set a value to true here, so
			// a file can turn a flag on but cannot turn it off.
			foreach(XmlNode xn in xnlist){
				if(xn.NodeType == XmlNodeType.Comment){
					continue;
				}
				if(xn.Name=="LastChoiceP1"){
					ChoixPlayer.PLAYER_1 = int.Parse(xn.Attributes.GetNamedItem("ID").Value);
				}
				else if(xn.Name=="NO_FX"){
					RefStateGame.Instance.getRefStateGame().setFx(false);
				}
				else if(xn.Name=="NO_MUSIC"){
					RefStateGame.Instance.getRefStateGame().setMusic(false);
				}
				else if(xn.Name=="SENSIBILITY"){
					float num = float.Parse(xn.Attributes.GetNamedItem("pourcentage").Value);
					AccelSensibility.getInstance().setPourcentage(num);
				}
				else if(xn.Name=="REAL_MONEY"){
					hasBoughtWithRealMoney = true;
				}
				else if(xn.Name=="FB_IS_CLICKED"){
					FB_IS_CLICKED = true;
				}
				else if(xn.Name=="DORNEZA_PAD_IS_USED"){
					DORNEZA_PAD_IS_USED = true;
				}
				else if(xn.Name=="Score"){
					bestScoreLvl1 = int.Parse(xn.Attributes.GetNamedItem("bestScoreLvl1").Value);
					bestScoreLvl2 = int.Parse(xn.Attributes.GetNamedItem("bestScoreLvl2").Value);
					bestScoreLvl3 = int.Parse(xn.Attributes.GetNamedItem("bestScoreLvl3").Value);
				}
				else if(xn.Name=="Score2P"){
					bestScore2PLvl1 = int.Parse(xn.Attributes.GetNamedItem("bestScore2PLvl1").Value);
					bestScore2PLvl2 = int.Parse(xn.Attributes.GetNamedItem("bestScore2PLvl2").Value);
					bestScore2PLvl3 = int.Parse(xn.Attributes.GetNamedItem("bestScore2PLvl3").Value);
				}
				else if(xn.Name=="Distance"){
					bestDistanceLvl1 = int.Parse(xn.Attributes.GetNamedItem("bestDistanceLvl1").Value);
					bestDistanceLvl2 = int.Parse(xn.Attributes.GetNamedItem("bestDistanceLvl2").Value);
					bestDistanceLvl3 = int.Parse(xn.Attributes.GetNamedItem("bestDistanceLvl3").Value);
				}
				else if(xn.Name=="Distance2P"){
					// Distance2P reuses the bestDistanceLvl attribute names, matching what
					// majState writes.
					bestDistance2PLvl1 = int.Parse(xn.Attributes.GetNamedItem("bestDistanceLvl1").Value);
					bestDistance2PLvl2 = int.Parse(xn.Attributes.GetNamedItem("bestDistanceLvl2").Value);
					bestDistance2PLvl3 = int.Parse(xn.Attributes.GetNamedItem("bestDistanceLvl3").Value);
				}
				else if(xn.Name=="Banane"){
					nbBanane = int.Parse(xn.Attributes.GetNamedItem("nbBanane").Value);
				}
				else if(xn.Name=="TutoDone"){
					tutoIsDone = true;
				}
				else if(xn.Name=="Level2"){
					level2Unlocked = true;
				}
				else if(xn.Name=="Level3"){
					level3Unlocked = true;
				}
				else if(xn.Name=="Achievment"){
					// Only children named Level1, Level2 or Level3 are read; each of their
					// children must carry an ID_ACHI attribute, or the catch block below takes
					// over.
					XmlNodeList xnlist2 = xn.ChildNodes;
					for(int i2 = 0;i2<xnlist2.Count;i2++){
						switch(xnlist2[i2].Name){
						case "Level1":
							XmlNodeList xnlistLevel1 = xnlist2[i2].ChildNodes;
							for(int i3 = 0;i3<xnlistLevel1.Count;i3++){
								string xl = xnlistLevel1[i3].Attributes.GetNamedItem("ID_ACHI").Value;
								AchievmentMgr.Instance.getLstAchievmentLvl1().validAchievmentByID(int.Parse(xl));
							}
							break;
						case "Level2":
							XmlNodeList xnlistLevel2 = xnlist2[i2].ChildNodes;
							for(int i3 = 0;i3<xnlistLevel2.Count;i3++){
								string xl = xnlistLevel2[i3].Attributes.GetNamedItem("ID_ACHI").Value;
								AchievmentMgr.Instance.getLstAchievmentLvl2().validAchievmentByID(int.Parse(xl));
							}
							break;
						case "Level3":
							XmlNodeList xnlistLevel3 = xnlist2[i2].ChildNodes;
							for(int i3 = 0;i3<xnlistLevel3.Count;i3++){
								string xl = xnlistLevel3[i3].Attributes.GetNamedItem("ID_ACHI").Value;
								AchievmentMgr.Instance.getLstAchievmentLvl3().validAchievmentByID(int.Parse(xl));
							}
							break;
						}
					}
				}
				else if(xn.Name=="ItemBought"){
					int num = int.Parse(xn.Attributes.GetNamedItem("ID_ARRAY").Value);
					if(!listItemBought.Contains(num)){
						listItemBought.Add(num);
					}
				}
			}			   
		}catch (Exception){
			reader.Close();
			Debug.Log("erreur lecture!");
			if(nameFile=="/profil.xml" && System.IO.File.Exists(Application.persistentDataPath+"/profil_old.xml")){
				readXML("/profil_old.xml");
			}
		}
	}

	public bool fbClicked(){
		return FB_IS_CLICKED;
	}

	/// <summary>
	/// Grants 1000 bananas only the first time; incrBanane also saves the new flag.
	/// </summary>
	public void setTrueFBClicked(){
		if(FB_IS_CLICKED){
			return;
		}
		FB_IS_CLICKED = true;
		incrBanane(1000);
	}

	public bool pikypadIsUsed(){
		return DORNEZA_PAD_IS_USED;
	}
	
	/// <summary>
	/// Like setTrueFBClicked, but grants 10000, so from the default 20000 the count becomes 30000.
	/// </summary>
	public void setTrueDornezaPadUsed(){
		if(DORNEZA_PAD_IS_USED){
			return;
		}
		DORNEZA_PAD_IS_USED = true;
		incrBanane(10000);
	}

	public bool hasBoughtSomething(){
		return hasBoughtWithRealMoney;
	}

	public void setHasBoughtRealMoney(){
		hasBoughtWithRealMoney = true;
	}

	/// <summary>
	/// A false isBought does nothing, so an item is never removed, and nothing is saved until the
	/// next majState.
	/// </summary>
	public void setItemBougth(bool isBought,int idItemInArray){
		if(isBought && !listItemBought.Contains(idItemInArray)){
			listItemBought.Add(idItemInArray);
		}
	}
	
	public bool itemIsBought(int idItemInArray){
		return listItemBought.Contains(idItemInArray);
	}
	
	/// <summary>
	/// True as soon as any item ID is recorded, whichever item it is.
	/// </summary>
	public bool oneItemIsBought(){
		return listItemBought.Count>0;
	}

	public bool getTutoIsDone(){
		return tutoIsDone;
	}

	public void tutoDone(){
		tutoIsDone = true;
	}

	/// <summary>
	/// Writes every field on each call, so the file always holds a full snapshot; values held by
	/// other singletons, like sound flags and sensitivity, are saved too.
	/// </summary>
	private void majState(){
		if(isInWriting){
			return;
		}
		isInWriting = true;
		// Element names and attributes must stay in step with the names readXML checks, or the
		// values are lost on the next load.
		string text="<?xml version='1.0' encoding='utf-8'?><dataPlayer>";
		text+="<Score bestScoreLvl1='"+bestScoreLvl1+"' bestScoreLvl2='"+bestScoreLvl2+"' bestScoreLvl3='"+bestScoreLvl3+"' />";
		text+="<Score2P bestScore2PLvl1='"+bestScore2PLvl1+"' bestScore2PLvl2='"+bestScore2PLvl2+"' bestScore2PLvl3='"+bestScore2PLvl3+"' />";
		text+="<Distance bestDistanceLvl1='"+bestDistanceLvl1+"' bestDistanceLvl2='"+bestDistanceLvl2+"' bestDistanceLvl3='"+bestDistanceLvl3+"' />";
		text+="<Distance2P bestDistanceLvl1='"+bestDistance2PLvl1+"' bestDistanceLvl2='"+bestDistance2PLvl2+"' bestDistanceLvl3='"+bestDistance2PLvl3+"' />";
		text+="<Banane nbBanane='"+nbBanane+"'/>";
		text+="<LastChoiceP1 ID='"+ChoixPlayer.PLAYER_1+"'/>";
		if(hasBoughtWithRealMoney){
			text+="<REAL_MONEY/>";
		}
		if(FB_IS_CLICKED){
			text+="<FB_IS_CLICKED/>";
		}
		if(DORNEZA_PAD_IS_USED){
			text+="<DORNEZA_PAD_IS_USED/>";
		}
		if(!RefStateGame.Instance.getRefStateGame().getFx()){
			text+="<NO_FX/>";
		}
		if(!RefStateGame.Instance.getRefStateGame().getMusic()){
			text+="<NO_MUSIC/>";
		}
		text+="<SENSIBILITY pourcentage='"+AccelSensibility.getInstance().getPourcentage()+"'/>";
		if(level2Unlocked){
			text+="<Level2/>";
		}
		if(level3Unlocked){
			text+="<Level3/>";
		}
		// One ItemBought element per recorded ID, which readXML collects back into listItemBought.
		for(int i = 0;i<listItemBought.Count;i++){
			text+="<ItemBought ID_ARRAY='"+listItemBought[i]+"'/>";
		}
		if(tutoIsDone){
			text+="<TutoDone/>";
		}
		// Only achievements reported done are written; readXML validates each listed ID again by
		// level.
		text+="<Achievment>";
		text+="<Level1>";
		LstAchievmentLvlBase lstLvl1 = AchievmentMgr.Instance.getLstAchievmentLvl1();
		int nbAchiLvl1 = lstLvl1.getNbAchievment();
		for(int i=0;i<nbAchiLvl1;i++){
			if(lstLvl1.getIsDone(i)){
				text+="<Achi ID_ACHI='"+lstLvl1.getIdByInd(i)+"' />";
			}
		}
		text+="</Level1>";
		text+="<Level2>";
		LstAchievmentLvlBase lstLvl2 = AchievmentMgr.Instance.getLstAchievmentLvl2();
		int nbAchiLvl2 = lstLvl2.getNbAchievment();
		for(int i=0;i<nbAchiLvl2;i++){
			if(lstLvl2.getIsDone(i)){
				text+="<Achi ID_ACHI='"+lstLvl2.getIdByInd(i)+"' />";
			}
		}
		text+="</Level2>";
		text+="<Level3>";
		LstAchievmentLvlBase lstLvl3 = AchievmentMgr.Instance.getLstAchievmentLvl3();
		int nbAchiLvl3 = lstLvl3.getNbAchievment();
		for(int i=0;i<nbAchiLvl3;i++){
			if(lstLvl3.getIsDone(i)){
				text+="<Achi ID_ACHI='"+lstLvl3.getIdByInd(i)+"' />";
			}
		}
		text+="</Level3>";
		text+="</Achievment>";
		text+="</dataPlayer>";
		// Reversing and then Base64-encoding produces exactly what readXML decodes.
		char[] charArray = text.ToCharArray();
		Array.Reverse(charArray);
		text = new string(charArray);
		var textBytes = System.Text.Encoding.UTF8.GetBytes(text);
		text = System.Convert.ToBase64String(textBytes);
		// Copies the previous save to profil_old.xml before overwriting. If this write is cut
		// short, readXML can still recover the last good state, and the next save tries again.
		try{
		if(System.IO.File.Exists(Application.persistentDataPath+"/profil.xml")){
			if(System.IO.File.Exists(Application.persistentDataPath+"/profil_old.xml")){
				System.IO.File.Delete(Application.persistentDataPath+"/profil_old.xml");
			}
			System.IO.File.Copy(Application.persistentDataPath+"/profil.xml",Application.persistentDataPath+"/profil_old.xml");
		}
		using(StreamWriter sw = new StreamWriter(Application.persistentDataPath+"/profil.xml")){
		sw.Write(text);
		}
		}finally{
		isInWriting = false;
		}
	}

	/// <summary>
	/// Saves only on a strict improvement: with a best of 500, a score of 450 changes nothing and
	/// 600 replaces it and saves.
	/// </summary>
	public void setBestScoreLvl1(int score){
		if(bestScoreLvl1<score){
			bestScoreLvl1 = score;
			majState();
		}
	}

	public int getNbBanane(){
		return nbBanane;
	}

	/// <summary>
	/// Saves after every change; no range check is made, so the count follows whatever is added.
	/// </summary>
	public void incrBanane(int incr){
		nbBanane += incr;
		majState();
	}

	/// <summary>
	/// No lower bound is checked, so a decrement larger than the count makes it negative.
	/// </summary>
	public void decrBanane(int decr){
		nbBanane -= decr;
		majState();
	}

	public void setBestScoreLvl2(int score){
		if(bestScoreLvl2<score){
			bestScoreLvl2 = score;
			majState();
		}
	}

	public void setBestScoreLvl3(int score){
		if(bestScoreLvl3<score){
			bestScoreLvl3 = score;
			majState();
		}
	}

	public void setBestScore2PLvl1(int score){
		if(bestScore2PLvl1<score){
			bestScore2PLvl1 = score;
			majState();
		}
	}

	public void setBestScore2PLvl2(int score){
		if(bestScore2PLvl2<score){
			bestScore2PLvl2 = score;
			majState();
		}
	}

	public void setBestScore2PLvl3(int score){
		if(bestScore2PLvl3<score){
			bestScore2PLvl3 = score;
			majState();
		}
	}

	public int getBestScoreLvl1(){
		return bestScoreLvl1;
	}
	public int getBestScoreLvl2(){
		return bestScoreLvl2;
	}
	public int getBestScoreLvl3(){
		return bestScoreLvl3;
	}

	public int getBestScore2PLvl1(){
		return bestScore2PLvl1;
	}
	public int getBestScore2PLvl2(){
		return bestScore2PLvl2;
	}
	public int getBestScore2PLvl3(){
		return bestScore2PLvl3;
	}

	public void setBestDistanceLvl1(int dist){
		if(bestDistanceLvl1<dist){
			bestDistanceLvl1 = dist;
			majState();
		}
	}

	public void setBestDistanceLvl2(int dist){
		if(bestDistanceLvl2<dist){
			bestDistanceLvl2=dist;
			majState();
		}
	}

	public void setBestDistanceLvl3(int dist){
		if(bestDistanceLvl3<dist){
			bestDistanceLvl3 = dist;
			majState();
		}
	}

	public void setBestDistance2PLvl1(int dist){
		if(bestDistance2PLvl1<dist){
			bestDistance2PLvl1=dist;
			majState();
		}
	}
	
	public void setBestDistance2PLvl2(int dist){
		if(bestDistance2PLvl2<dist){
			bestDistance2PLvl2=dist;
			majState();
		}
	}
	
	public void setBestDistance2PLvl3(int dist){
		if(bestDistance2PLvl3<dist){
			bestDistance2PLvl3=dist;
			majState();
		}
	}

	public int getBestDistanceLvl1(){
		return bestDistanceLvl1;
	}
	public int getBestDistanceLvl2(){
		return bestDistanceLvl2;
	}
	public int getBestDistanceLvl3(){
		return bestDistanceLvl3;
	}

	public int getBestDistance2PLvl1(){
		return bestDistance2PLvl1;
	}
	public int getBestDistance2PLvl2(){
		return bestDistance2PLvl2;
	}
	public int getBestDistance2PLvl3(){
		return bestDistance2PLvl3;
	}

	/// <summary>
	/// Triggers a full save so achievement states from AchievmentMgr reach the file.
	/// </summary>
	public void majAchievment(){
		majState();
	}

	public bool getLevel2IsUnlocked(){
		return level2Unlocked;
	}

	public bool getLevel3IsUnlocked(){
		return level3Unlocked;
	}

	/// <summary>
	/// Only sets the flag in memory; it reaches the file with the next save triggered by another
	/// setter.
	/// </summary>
	public void setLevel2Unlocked(){
		level2Unlocked = true;
	}

	public void setLevel3Unlocked(){
		level3Unlocked = true;
	}
	
	/// <summary>
	/// The one shared instance, built when the class is first used.
	/// </summary>
	public static DataPlayer Instance
	{
		get
		{
			return instance;
		}
	}
}
