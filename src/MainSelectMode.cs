using UnityEngine;

public class MainSelectMode : MonoBehaviour {
	public int[,] levels;
	public int actualViewOfLevels, OperatorSelect;
	public GUITexture suma;
	public Texture sumaE;
	public Texture sumaD;
	public GUITexture resta;
	public Texture restaE;
	public Texture restaD;
	public GUITexture mult;
	public Texture multE;
	public Texture multD;
	public GUITexture div;
	public Texture divE;
	public Texture divD;
	public GUITexture all;
	public Texture allE;
	public Texture allD;
	public GameObject prefabLevel;
	public GameObject[] botonLevel;
	public Texture firstTime;
	public Texture bronze;
	public Texture silver;
	public Texture gold;
	public GUITexture downLevels;
	public GUITexture upLevels;


	// Use this for initialization
	void Start () {
		//Initialice variables
		levels = new int[5,9];
		botonLevel = new GameObject[9];
		#region Create and fill levels
		if(PlayerPrefs.HasKey("ModeElected")){
			// Opens the page holding the highest stored level; integer division, e.g. max level 20
			// gives page 2.
			CreateLevelsPerOper(Mathf.RoundToInt(ConsultingMaxLevelPerOper(PlayerPrefs.GetInt("ModeElected"))/9));
			SetTextures(PlayerPrefs.GetInt("ModeElected"));
		}else{
			// No stored mode: GetInt returns 0, so addition's data is used.
			CreateLevelsPerOper(Mathf.RoundToInt(ConsultingMaxLevelPerOper(PlayerPrefs.GetInt("ModeElected"))/9));
			SetTextures(0);
		}
		#endregion
	}
	//Returns the max level of the operator specified
	/* Keys for database
	maxLevel(5) is int for save de max level of each operation. 
	position 0 Addition
	position 1 Substraction
	position 2 Multiplication
	position 3 Division
	position 4 Mixed
	*/
	int ConsultingMaxLevelPerOper (int oper) {
		int max;
		string key = "maxLevel["+oper+"]";
		if(PlayerPrefs.HasKey(key)){
			max = PlayerPrefs.GetInt(key);
		}else{
			max = 0;
		}
		return max;
	}
	//Calculate the record total per operator
	int CalculateRecordPerOper(){
		// Sums stored records for levels 1 to the maximum; levels without a record add 0.
		int rTotal = 0, max = ConsultingMaxLevelPerOper(OperatorSelect);
		for(int i = 1; i <= max ; i++){
			rTotal += ConsultingRecordPerLevel(i);
		}
		return rTotal;
	}
	//Calculates how many levels are able to the player, level is complete at 15 points
	int CalculateLevels(){
		// Integer division before rounding, so 44 points gives 2 pages.
		int rTotal = CalculateRecordPerOper();
		return Mathf.RoundToInt(rTotal/15);
	}
	//Return the record of the level specified
	/* Keys for database
	"record[operator,level]" is int 2D arrays that save record per level and operator.
	One row each operator (5) and one column each level
	*/
	int ConsultingRecordPerLevel (int level) {
		int record;
		// Keys are "record[op,level]", e.g. "record[2,10]".
		string key = "record["+OperatorSelect+","+level+"]";
		if(PlayerPrefs.HasKey(key)){
			record = PlayerPrefs.GetInt(key);
		}else{
			record = 0;
		}
		return record;
	}
	//Changing interfaz from level to level
	public void ChangeLevels(int viewOfLevels){
		//Asing new key level buttons
		if(viewOfLevels > 10){
			actualViewOfLevels = 10;
			viewOfLevels = 91;
		}else{
			actualViewOfLevels = viewOfLevels;
			// Page n shows levels 9n+1 to 9n+9, e.g. page 2 shows 19 to 27.
			viewOfLevels = (viewOfLevels*9) + 1;
		}
		//Asing new texture to buttons
		int j = 0;
		for (int i = viewOfLevels; i <= (viewOfLevels+8); i++) {
			// Record 0 to 3 picks the medal; other values leave the old texture.
			switch (ConsultingRecordPerLevel(i)) {
				case 0:
					botonLevel[j].guiTexture.texture = firstTime;
					break;
				case 1:
					botonLevel[j].guiTexture.texture = bronze;
					break;
				case 2:
					botonLevel[j].guiTexture.texture = silver;
					break;
				case 3:
					botonLevel[j].guiTexture.texture = gold;
					break;
				default:
					break;			
			}
			//Asing new number
			botonLevel[j].transform.FindChild("Text").guiText.text = i.ToString();
			j++;
		}
		//Check if there are more levels
		if(actualViewOfLevels == CalculateLevels() || CalculateLevels() == 0 || actualViewOfLevels > 9)
			downLevels.guiTexture.enabled = false;
		else
			downLevels.guiTexture.enabled = true;
		if(actualViewOfLevels == 0 || CalculateLevels() == 0)
			upLevels.guiTexture.enabled = false;
		else
			upLevels.guiTexture.enabled = true;		
	}
	//Create buttons
	public void CreateLevelsPerOper(int viewOfLevels){
		//Asing new key level buttons
		actualViewOfLevels = viewOfLevels;
		// Must be called before ChangeLevels, which fills these nine buttons.
		viewOfLevels = (viewOfLevels*9) + 1;
		int j = 0, position;
		float y;
		int k = 1;
		y = 0.55f;

		//Asing positions to buttons
		for (int i = viewOfLevels; i <= (viewOfLevels+8); i++) {
			// Column from level mod 3: 1 left, 2 middle, 0 right, so rows read left to right.
			position = i % 3;
			switch (position) {
				case 0:
					botonLevel[j] = Instantiate(prefabLevel, new Vector3(0.68f,y, 0), Quaternion.identity) as GameObject;
					break;
				case 1:
					botonLevel[j] = Instantiate(prefabLevel, new Vector3(0.02f,y, 0), Quaternion.identity) as GameObject;
					break;
				case 2:
					botonLevel[j] = Instantiate(prefabLevel, new Vector3(0.35f,y, 0), Quaternion.identity) as GameObject;
					break;
				default:
					break;			
			}
			//Adapt text
			botonLevel[j].transform.FindChild("Text").guiText.fontSize = Mathf.RoundToInt(Screen.width/6.5f);		

			botonLevel[j].name = "botonLevel: " + (j+1);
			// Moves down 0.2 after every third button, giving three rows.
			if((j+1)/3f >= k){
				y -= 0.2f;
				k++;
			}
			j++;
		}
	}
	//Assing texture to buttons
	public void SetTextures(int oper){
		switch (oper) {
		case 0:
			suma.texture = sumaE;
			resta.texture = restaD;
			mult.texture = multD;
			div.texture = divD;
			all.texture = allD;
			break;
		case 1:
			suma.texture = sumaD;
			resta.texture = restaE;
			mult.texture = multD;
			div.texture = divD;
			all.texture = allD;
			break;
		case 2:
			suma.texture = sumaD;
			resta.texture = restaD;
			mult.texture = multE;
			div.texture = divD;
			all.texture = allD;
			break;
		case 3:
			suma.texture = sumaD;
			resta.texture = restaD;
			mult.texture = multD;
			div.texture = divE;
			all.texture = allD;
			break;
		case 4:
			suma.texture = sumaD;
			resta.texture = restaD;
			mult.texture = multD;
			div.texture = divD;
			all.texture = allE;
			break;
		default:
			break;
		}
		// Saves the mode so the scene reopens on it.
		PlayerPrefs.SetInt("ModeElected", oper);
		OperatorSelect = oper;
		// Refreshes buttons for the new operator, starting at its last unlocked page.
		ChangeLevels(CalculateLevels());
	}
}
