/*
 * Drives one number bubble: it drifts under physics, carries a number label that follows it, and
 * can be dragged by touch onto another bubble to combine both numbers with the operator held in
 * the camera's MainLevel. FixedUpdate waits 0.3 seconds after Start before creating the label
 * through SetNumber. After that, each physics step caps speed, moves the label and handles
 * selecting, dragging, releasing and combining. The dragged bubble registers itself, its label and
 * its drag image in MainLevel; the bubble it lands on reads them, updates its own label and
 * destroys them. Each removed bubble decrements BubbleNextTexture's numberOfBubbles.
 */
using UnityEngine;

public class BubbleControl : MonoBehaviour {

	/// <summary>
	/// Direction picked by NewDirection; only its direction matters, since Mover applies it
	/// normalized.
	/// </summary>
	Vector3 move=new Vector3(0,0,0);
	Camera cam;
	/// <summary>
	/// Speed every physics step is rescaled to, once the label exists.
	/// </summary>
	float maxSpeed=1.2f;
	/// <summary>
	/// True until the delayed label creation in FixedUpdate has run.
	/// </summary>
	bool starting=true;
	public int modePlay;
	public int level;
	public GameObject door;
	GameObject EmptyText;
	GameObject Text;
	GameObject aleatorioPrefab;
	GameObject aleatorio;
	/// <summary>
	/// True while the number is hidden behind the aleatorio object; the label is then transparent
	/// until a selection is dropped on this bubble.
	/// </summary>
	bool flagAletorio;
	GameObject ContadorBubble;
	GameObject GuiBubble;
	GameObject bubble;
	public Vector3 offsetGuiBubble;
	public Vector3 offsetText;
	public int Number;
	/// <summary>
	/// True while this bubble is the one being dragged.
	/// </summary>
	bool touched=false;
	GameObject prefabBubbleExplode;
	GameObject explodeBubble;
	GameObject Foza;
	float startTime;
	public AudioClip Correct;
	public AudioClip Incorrect;
	public AudioClip touchSound;
	
	Ray rayoMouse;
	/// <summary>
	/// XObject at the moment this bubble picked a new dividend, compared after a division to decide
	/// whether the next bubble starts another.
	/// </summary>
	int tempNumberFoza;
	/// <summary>
	/// Set when this bubble picked a dividend in division mode.
	/// </summary>
	bool flagDiv=false;
	
	void Start () 
	{
		cam=Camera.main;
		level=PlayerPrefs.GetInt("LevelElected");
		startTime=Time.time;
		// Mass stays 10 until the label is created, then FixedUpdate drops it to 1.
		rigidbody.mass=10;
		transform.localScale=new Vector3(180,180,180);
		door=GameObject.Find("CubeBottonCenter");
		EmptyText=GameObject.Find("EmptyGUIText");
		aleatorioPrefab=GameObject.Find("aleatorioPrefab");
		prefabBubbleExplode=GameObject.Find("prefabBubbleExplode");
		GuiBubble=GameObject.Find("GuiBubble");
		ContadorBubble=GameObject.Find("BubbleNext");
		Foza=GameObject.Find("Foza");
		// A velocity change ignores mass, so even the start mass of 10 gives the bubble a speed of
		// 1 along its local up.
		bubbleBegin();
		modePlay = PlayerPrefs.GetInt("ModeElected");
		flagAletorio = false;
		
		if(EmptyText.guiText.font.name =="Lancon")
		{
			offsetText=new Vector3(0,-0.3f,0);
		}
		
	}
	void FixedUpdate () 
	{
		if(starting)
		{
			// During the first 0.3 seconds nothing but the launch happens; the label is made once,
			// then starting is cleared.
			if(Time.time-startTime>0.3f)
			{
				
				// Record kept per mode and level, e.g. mode 2 and level 5 read key record[2,5]; a
				// missing key counts as 0.
				string recordKey="record["+modePlay+","+level+"]";
				int record;
				if(PlayerPrefs.HasKey(recordKey))
				{
					record = PlayerPrefs.GetInt(recordKey);
				}
				else
				{
					record=0;
				}
				
				// A higher record makes a hidden number likelier: record 1 gives a 1 in 30 chance,
				// 2 gives 1 in 20 and 3 gives 1 in 10, since Random.Range with ints excludes its
				// upper bound; record 0 never hides it.
				switch(record)
				{
				case 0:
					CreateGuiText ();
					break;
				case 1:
					int ramdomAlea = Random.Range(1,31);
					if(ramdomAlea==30)
					{
						CreateAleatorio();
					}
					else
					{
						CreateGuiText ();
					}
					break;
				case 2:
					ramdomAlea = Random.Range(1,21);
					if(ramdomAlea==20)
					{
						CreateAleatorio();
					}
					else
					{
						CreateGuiText ();
					}
					break;
				case 3:
					ramdomAlea = Random.Range(1,11);
					if(ramdomAlea==10)
					{
						CreateAleatorio();
					}
					else
					{
						CreateGuiText ();
					}
					break;
				}
				starting=false;
				rigidbody.mass=1;
			}
		}
		else
		{
			// Holds the speed at exactly 1.2 whatever forces were added, e.g. velocity (3,4,0)
			// becomes (0.72,0.96,0); a zero velocity stays zero.
			rigidbody.velocity = rigidbody.velocity.normalized * maxSpeed;
			
			if(flagAletorio)
			{
				// The hidden-number marker is held at the bubble's x and y with z forced to 0.
				aleatorio.transform.position=new Vector3(this.transform.position.x,this.transform.position.y,0);
			}
			else
			{
				// The label lives in viewport space, so the bubble's world position plus
				// offsetText is converted every step, with z raised by 15.
				Text.transform.position = cam.WorldToViewportPoint(gameObject.transform.position+offsetText) + new Vector3(0,0,15);
			}
			if(Input.touchCount > 0)
			{
				for(int i=0;i < Input.touchCount; i++)
				{
					Touch touch=Input.GetTouch(i);
					if (touched)
					{
						if (touch.phase == TouchPhase.Moved)
						{
							Vector3 localspace = Camera.main.ScreenToWorldPoint(touch.position);
							// Dragging is allowed only for x between -5.8 and 5.8 and y above
							// -7.3; leaving that box drops the bubble as if released, and the
							// return skips any further touches this step.
							if(localspace.y>-7.3f && localspace.x<5.8f && localspace.x>-5.8f)
							{
								// The dragged bubble sits 5 units lower in z than the touch point,
								// and its drag image follows it.
								transform.position = localspace + new Vector3(0, 0, -5);
								bubble.transform.position = cam.WorldToViewportPoint(gameObject.transform.position+offsetGuiBubble) + new Vector3(0,0,15);
							}
							else
							{
								touched=false;
								rigidbody.isKinematic=false;
								// enabled is this component's own flag, true whenever FixedUpdate
								// runs, so the hidden bubble is shown again.
								gameObject.renderer.enabled = enabled;
								Destroy(bubble);
								if(this.transform.position.z!=-1)
								{
									// Multiplying by 0 and subtracting 1 puts the bubble back at z
									// -1 whatever its drag depth.
									this.transform.position= new Vector3(this.transform.position.x, this.transform.position.y,this.transform.position.z*0 - 1);
								}
								Mover();
								cam.GetComponent<MainLevel>().flagSelectBubble=false;
								return;
							}
						}
						if(touch.phase==TouchPhase.Ended)
						{

							// A release over the Foza texture leaves flagSelectBubble set; a
							// release anywhere else clears it.
							if(!Foza.guiTexture.HitTest(touch.position))
							{
								cam.GetComponent<MainLevel>().flagSelectBubble=false;
							}
							touched=false;
							rigidbody.isKinematic=false;
							gameObject.renderer.enabled = enabled;
							Destroy (bubble);
							if(this.transform.position.z!=0)
							{
								this.transform.position= new Vector3(this.transform.position.x, this.transform.position.y,this.transform.position.z*0 - 1);
							}

							Mover();
							
						}
					}
					else
					{
						Ray rayBubble = Camera.main.ScreenPointToRay(touch.position);
						RaycastHit hitB;
						if(touch.phase ==TouchPhase.Began)
						{

							// Only a touch whose ray hits this bubble's collider within 1000 units
							// selects it.
							if (collider.Raycast(rayBubble, out hitB, 1000))
							{
								audio.PlayOneShot(touchSound);
								

								touched=true;
								
								// enabled is true here as well, so the bubble turns kinematic and
								// the position set from the touch holds; it is then hidden while
								// the drag image from CreateGuiTexture stands in for it.
								rigidbody.isKinematic = enabled;
								
								gameObject.renderer.enabled = false;
								CreateGuiTexture();
								// The bubble it is dropped on reads these three MainLevel fields.
								cam.GetComponent<MainLevel>().flagSelectBubble=true;
								cam.GetComponent<MainLevel>().BubbleSelected=gameObject;
								cam.GetComponent<MainLevel>().TextSelected=Text;
								cam.GetComponent<MainLevel>().GuiBubbleSelected=bubble;
								
							}
						}
						else if(touch.phase ==TouchPhase.Ended)
						{
							
							// A release over a different bubble applies the selected operator while
							// a selection's drag image stands (it goes at the end of the frame that
							// releases it), with this bubble's value on the left and the dragged
							// value on the right; the dragged bubble is consumed only on a valid move.
							if (collider.Raycast(rayBubble, out hitB, 1000) && cam.GetComponent<MainLevel>().GuiBubbleSelected && cam.GetComponent<MainLevel>().BubbleSelected.name!=gameObject.name)
							{
								// Any drop on this bubble reveals its hidden number, even when the
								// operation below is then refused.
								if(flagAletorio)
								{
									flagAletorio=false;
									Destroy(aleatorio);
									Color labelColor=Text.guiText.color;
									labelColor.a=1;
									Text.guiText.color=labelColor;
								}
								// OperatorSelect 0 adds, 1 subtracts, 2 multiplies and 3 divides;
								// any other value combines nothing.
								switch(cam.GetComponent<MainLevel>().OperatorSelect)
								{
								case 0:
									CorrectEffect();
									Text.guiText.text=(int.Parse(Text.guiText.text)+int.Parse(cam.GetComponent<MainLevel>().TextSelected.guiText.text)).ToString();
									Destroy (cam.GetComponent<MainLevel>().TextSelected);
									Destroy (cam.GetComponent<MainLevel>().GuiBubbleSelected);
									Destroy (cam.GetComponent<MainLevel>().BubbleSelected);
									ContadorBubble.GetComponent<BubbleNextTexture>().numberOfBubbles--;
									break;
								case 1:
									// Subtraction is refused when it would go below zero, e.g. 3 -
									// 5; 5 - 5 is accepted and gives 0.
									if(int.Parse(Text.guiText.text)>=int.Parse(cam.GetComponent<MainLevel>().TextSelected.guiText.text))
									{
										CorrectEffect();
										Text.guiText.text=(int.Parse(Text.guiText.text)-int.Parse(cam.GetComponent<MainLevel>().TextSelected.guiText.text)).ToString();
										
										Destroy (cam.GetComponent<MainLevel>().TextSelected);
										Destroy (cam.GetComponent<MainLevel>().GuiBubbleSelected);
										Destroy (cam.GetComponent<MainLevel>().BubbleSelected);
										ContadorBubble.GetComponent<BubbleNextTexture>().numberOfBubbles--;
									}
									else
									{
										audio.PlayOneShot(Incorrect);
									}
									break;
								case 2:
									CorrectEffect();
									Text.guiText.text=(int.Parse(Text.guiText.text)*int.Parse(cam.GetComponent<MainLevel>().TextSelected.guiText.text)).ToString();
									Destroy (cam.GetComponent<MainLevel>().TextSelected);
									Destroy (cam.GetComponent<MainLevel>().GuiBubbleSelected);
									Destroy (cam.GetComponent<MainLevel>().BubbleSelected);
									ContadorBubble.GetComponent<BubbleNextTexture>().numberOfBubbles--;
									break;
								case 3:
									// Division is accepted only by a number other than zero and when
									// it leaves no remainder, e.g. 12 / 4 gives 3 but 12 / 5 and
									// 12 / 0 are refused.
									if(int.Parse(cam.GetComponent<MainLevel>().TextSelected.guiText.text)!=0 && int.Parse(Text.guiText.text)%int.Parse(cam.GetComponent<MainLevel>().TextSelected.guiText.text)==0)
									{
										CorrectEffect();
										Text.guiText.text=(int.Parse(Text.guiText.text)/int.Parse(cam.GetComponent<MainLevel>().TextSelected.guiText.text)).ToString();
										Destroy (cam.GetComponent<MainLevel>().TextSelected);
										Destroy (cam.GetComponent<MainLevel>().GuiBubbleSelected);
										Destroy (cam.GetComponent<MainLevel>().BubbleSelected);
										ContadorBubble.GetComponent<BubbleNextTexture>().numberOfBubbles--;
										// After a division, a new dividend is requested when this
										// bubble picked one and XObject has since changed from the
										// value it recorded.
										if(flagDiv && tempNumberFoza!=cam.GetComponent<MainLevel>().XObject)
										{
											cam.GetComponent<MainLevel>().firstBubbleFlag=true;
										}
									}
									else
									{
										audio.PlayOneShot(Incorrect);
									}
									break;
								}
								cam.GetComponent<MainLevel>().flagSelectBubble=false;
								// A result above 100 removes this bubble and its label as well,
								// e.g. 12 * 9 gives 108.
								if(int.Parse(Text.guiText.text)>100)
								{
									if(Text)
									{
										Destroy(Text);
									}
									Destroy(gameObject);
									ContadorBubble.GetComponent<BubbleNextTexture>().numberOfBubbles--;
								}
							}
						}
					}
				}
			}
			else
			{
				// With no touches at all, any leftover selection is undone the same way as a
				// release: drag image gone, physics back, bubble shown at z -1.
				if(touched || bubble)
				{
					if(bubble)
					{
						Destroy (bubble);
					}
					touched=false;
				cam.GetComponent<MainLevel>().flagSelectBubble=false;
				rigidbody.isKinematic=false;
				gameObject.renderer.enabled = enabled;
				if(this.transform.position.z!=0)
				{
					this.transform.position= new Vector3(this.transform.position.x, this.transform.position.y,this.transform.position.z*0 - 1);
				}
				}
				// The position clamp runs only on steps without touches.
				VerificaEsteDentro();
			}
			if(Input.GetMouseButtonDown(0))
			{
				// Mouse ray, raised by a tenth of the screen height, which only logs a hit.
				rayoMouse = cam.ScreenPointToRay(Input.mousePosition+new Vector3(0,Screen.height/10,0));
				RaycastHit hit;
				if (collider.Raycast(rayoMouse, out hit, 1000))
				{
					Debug.Log("Touched!!");
				}
			}
		}
	}
	/// <summary>
	/// Every physics step spent in contact picks a new clear direction and pushes again.
	/// </summary>
	void OnCollisionStay(Collision collision) 
	{
		Mover();
	}
	/// <summary>
	/// Picks one of twelve fixed directions in the XY plane, since Random.Range(1,13) returns 1 to
	/// 12.
	/// </summary>
	void NewDirection()
	{
		int number =Random.Range(1,13);
		switch (number)
		{
		case 1:
			move.Set(3,10,0);
			break;
		case 2:
			move.Set(6,10,0);
			break;
		case 3:
			move.Set(10,0,0);
			break;
		case 4:
			move.Set(10,-3,0);
			break;
		case 5:
			move.Set(10,-6,0);
			break;
		case 6:
			move.Set(0,-10,0);
			break;
		case 7:
			move.Set(-6,-10,0);
			break;
		case 8:
			move.Set(-3,-10,0);
			break;
		case 9:
			move.Set(-10,0,0);
			break;
		case 10:
			move.Set(-10,3,0);
			break;
		case 11:
			move.Set(-10,6,0);
			break;
		case 12:
			move.Set(0,10,0);
			break;
		default:
			number=Random.Range(1,13);
			break;
		}		
	}
	/// <summary>
	/// Tries random directions until a ray from the bubble finds nothing within distan, shrinking
	/// the test distance after each blocked try: from 15 it reaches 1 after 14 blocked tries and
	/// stays at 0.1 after that. The direction found is then applied as a unit force.
	/// </summary>
	void Mover()
	{
		NewDirection();
		RaycastHit hitDir;
		float distan=15;
		while(Physics.Raycast(transform.position,move,out hitDir,distan))
		{
			
			NewDirection();
			if(distan >= 2)
			{
				distan--;
			}
			else{
				distan=.1f;
			}
			
		}
		rigidbody.AddForce(move.normalized);
	}
	void bubbleBegin()
	{
		rigidbody.AddRelativeForce(new Vector3(0,1,0),ForceMode.VelocityChange);
	}
	/// <summary>
	/// Chooses this bubble's number from modePlay and level; every Random.Range here uses ints, so
	/// its upper bound is never returned.
	/// </summary>
	void SetNumber()
	{
		int rep=0;
		int upInt;
		int downInt;
		switch(modePlay)
		{
		case 0:
			//Suma
			downInt=1;
			if(level<20)
			{
				// Addition: numbers from 1 to (level + 1) / 2, e.g. level 7 gives 1 to 4; from
				// level 20 on, 1 to 10.
				upInt=(level+1)/2+1;
			}
			else
			{
				upInt=11;
			}
			Number=Random.Range(downInt,upInt);
			break;
		case 1:
			//Resta
			if(level<3)
			{
				Number=1;
			}
			else
			{
				// Subtraction: below level 3 always 1; otherwise from (level + 1) / 2 to level,
				// e.g. level 9 gives 5 to 9.
				upInt=level+1;
				downInt=upInt/2;
				Number=Random.Range(downInt,upInt);
			}
			break;
		case 2:
			//Multiplicación
			int numberObject=cam.GetComponent<MainLevel>().XObject;
			// Multiplication: level 1 gives 1 and level 2 gives 2; higher levels draw like
			// addition and retry for a divisor of XObject other than 1.
			if(level<3)
			{
				if(level==1)
				{
					Number=1;
				}
				else
				{
					Number=2;
				}
			}
			else
			{
				if(level<20)
				{
					upInt=(level+1)/2+1;
				}
				else
				{
					upInt=11;
				}
				downInt=1;
				int numberR=Random.Range(downInt,upInt);
				rep=0;
				// Up to 3 + level / 10 draws, keeping the last one if no divisor turns up; e.g.
				// level 12 draws 1 to 6 up to four times, and for XObject 24 the first 2, 3, 4 or
				// 6 drawn is kept.
				while(rep< (3+level/10))
				{
					numberR=Random.Range(downInt,upInt);
					if(numberObject%numberR==0 && numberR!=1)
					{
						rep=3+level/10;
					}
					else
					{
						rep++;
					}
				}
				Number=numberR;
				
			}
			break;
		case 3:
			//División
			numberObject=cam.GetComponent<MainLevel>().XObject;
			int numberRandom=0;
			int random=0;
			
			if(level<3)
			{
				if(level==1)
				{
					Number=1;
				}
				else
				{
					Number=2;
				}
			}
			else
			{
				
				// The dividend is a multiple XObject * k with k from 1 to 10, redrawn below level
				// 80 while it exceeds (level / 10) * 10 + 20; e.g. level 5 with XObject 7 allows
				// only 7 or 14.
				if(cam.GetComponent<MainLevel>().firstBubbleFlag)
				{
					flagDiv=true;
					tempNumberFoza=cam.GetComponent<MainLevel>().XObject;
					do
					{
						numberRandom=cam.GetComponent<MainLevel>().XObject*Random.Range(1, 11);
					}while(numberRandom>(level/10)*10+20 && level<80);
					cam.GetComponent<MainLevel>().NumberADividir=numberRandom;
					cam.GetComponent<MainLevel>().firstBubbleFlag=false;
				}
				else
				{
					// Later bubbles draw 1 to 10 for the quotient NumberADividir / XObject; a miss
					// counts with chance 2 in 3, otherwise the count restarts and firstBubbleFlag
					// is set so a later bubble picks a new dividend. After three counted misses
					// the last draw is kept.
					rep=0;
					while(rep<3)
					{
						
						numberRandom=Random.Range(1, 11);
						if(numberRandom==cam.GetComponent<MainLevel>().NumberADividir/numberObject)
						{
							rep=3;
						}
						else
						{
							
							random=Random.Range(1,4);
							if(random<3)
							{
								rep++;
							}
							else
							{
								rep=0;
								cam.GetComponent<MainLevel>().firstBubbleFlag=true;
							}
						}
					}
				}
				
				Number=numberRandom;
				
			}
			break;
		case 4:
			//Mezcla
			downInt=1;
			if(level<20)
			{
				upInt=(level+1)/2+1;
			}
			else
			{
				// From level 20 the bound itself is random, (1 to 10) times (1 to level / 10);
				// e.g. level 35 allows bounds up to 30, so numbers up to 29.
				upInt=Random.Range(1,11)*Random.Range(1,level/10+1);
			}
			Number=Random.Range(downInt,upInt);
			break;
		}
	}
	/// <summary>
	/// Clones GuiBubble as the drag image, named after this bubble: a square one ninth of the
	/// screen height, placed at the bubble's viewport position offset by (-1.1, -1.1) world units.
	/// </summary>
	void CreateGuiTexture()
	{
		bubble=Instantiate(GuiBubble,new Vector3(0.5f,0.5f,0),Quaternion.identity) as GameObject;
		bubble.name="Gui"+gameObject.name;
		offsetGuiBubble=new Vector3(-1.1f,-1.1f,0);
		bubble.guiTexture.pixelInset = new Rect(0, 0, Screen.height/9, Screen.height/9);
		bubble.transform.position=cam.WorldToViewportPoint(gameObject.transform.position+offsetGuiBubble);
	}
	/// <summary>
	/// Clones the EmptyText label, names it after this bubble and fills it from SetNumber; font
	/// size is a sixth of screen width, e.g. 213 at 1280 wide.
	/// </summary>
	void CreateGuiText()
	{
		Text=Instantiate (EmptyText,new Vector3(0,-0.5f,10),Quaternion.identity) as GameObject;
		Text.guiText.text=string.Empty;
		Text.name="Text"+gameObject.name;
		SetNumber();
		Text.guiText.text=Number.ToString();
		Text.guiText.fontSize=Screen.width/6;
		
	}
	/// <summary>
	/// Puts the marker at the bubble and parents it so it travels along, then makes the label fully
	/// transparent so the number stays hidden.
	/// </summary>
	void CreateAleatorio ()
	{
		aleatorio=Instantiate (aleatorioPrefab,new Vector3(this.transform.position.x,this.transform.position.y,0),Quaternion.identity) as GameObject;
		flagAletorio=true;
		CreateGuiText ();
		Color labelColor=Text.guiText.color;
		labelColor.a=0;
		Text.guiText.color=labelColor;
		aleatorio.transform.parent=this.transform;
	}
	/// <summary>
	/// Pulls a stray bubble back inside: beyond x 8 or -8 it goes to x 5.8 or -5.8, above y 6 to y
	/// 5, and below y -8 to y -5.
	/// </summary>
	void VerificaEsteDentro()
	{
		if(transform.position.x>8){Vector3 position=transform.position; transform.position=new Vector3(5.8f,position.y,position.z);}
		if(transform.position.x<-8){Vector3 position=transform.position; transform.position=new Vector3(-5.8f,position.y,position.z);}
		if(transform.position.y>6){Vector3 position=transform.position; transform.position=new Vector3(position.x,5,position.z);}
		if(transform.position.y<-8){Vector3 position=transform.position; transform.position=new Vector3(position.x,-5,position.z);}
	}
	/// <summary>
	/// Plays the correct sound and spawns a particle burst at the bubble, at z 0, set to remove
	/// itself once its particles finish.
	/// </summary>
	void CorrectEffect()
	{
		audio.PlayOneShot(Correct);
		explodeBubble = Instantiate (prefabBubbleExplode,new Vector3(this.transform.position.x,this.transform.position.y,0),Quaternion.identity) as GameObject;
		explodeBubble.particleEmitter.emit=true;
		
		ParticleAnimator tempAnim = explodeBubble.GetComponent("ParticleAnimator") as ParticleAnimator;
		tempAnim.autodestruct=true;
		
	}
	/// <summary>
	/// Pressed size, the same as CreateGuiTexture; ButtonNormal instead uses one seventh of the
	/// screen height with offset -1.4. Both need the drag image to exist.
	/// </summary>
	void ButtonTouch()
	{
		offsetGuiBubble=new Vector3(-1.1f,-1.1f,0);
		bubble.guiTexture.pixelInset = new Rect(0, 0, Screen.height/9, Screen.height/9);
		
	}
	void ButtonNormal ()
	{
		offsetGuiBubble=new Vector3(-1.4f,-1.4f,0);
		bubble.guiTexture.pixelInset = new Rect(0, 0, Screen.height/7, Screen.height/7);
		
	}
}
