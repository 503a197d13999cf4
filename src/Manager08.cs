/*
 * Runs one stage's puzzle. Start shows the first line of an opening dialogue, and each later
 * BackBtnAction call advances opcnt through alternating speaker screens until the toolbar returns
 * and gameplay music starts. Public handlers change object visibility, colliders and tweens, and
 * take or use items. Flags such as putseed, getkeymain and opencagedoor unlock later steps.
 * BackBtnAction also resets temporary views when the upper screen closes, and it steps endcnt
 * through the ending: the door sequence and then the clear sequence, which saves and loads the
 * Ending scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Manager08 : GameManager
{
	[Header("St08変数")]
	[SerializeField] St08Obj st08;
	/// <summary>
	/// Serializable so the Unity inspector can fill these references; the nested classes only group
	/// the fields.
	/// </summary>
	[System.Serializable] public class St08Obj
	{
	public GameObject scr00_wallpaper;
	public GameObject scr03_wallpaper;
	public GameObject scr06_tenkeycover;
	public GameObject scr06_open_door;
	public GameObject scr03_wire;
	public GameObject scr00wire_abo;
	}
	[SerializeField] St08UpObj st08up;
	[System.Serializable] public class St08UpObj
	{
	public GameObject scr00_onavobe_paper;
	public GameObject scr00_avobewire;
	public GameObject scr03_UP_WallShelf_OnPaper;
	public GameObject scr03_UP_WallShelf_close;
	public GameObject scr03_UP_WallShelf_open;
	public GameObject scr03_UP_WallShelf_Main,
	 scr03_UP_WallShelf_Wire_01, scr03_UP_WallShelf_Wire_02;
	public GameObject scr04_Cage_Close;
	public GameObject scr04_seed_putdown;
	public GameObject scr04_morumotto01,scr04_morumotto02;
	public GameObject scr04_holein_morumotto;
	public GameObject scr04_box_parts;
	public GameObject scr06_Frontdesk_Brochure_01, scr06_Frontdesk_Brochure_02;
	public GameObject scr06_set_Parts01 , scr06_set_Parts02;
	public GameObject scr06_Frontdesk_Box_open, scr06_Frontdesk_Box_close;
	public GameObject scr06_Piece_key;
	public GameObject scr06_Signboard_Cover_Key;
	public GameObject scr06_damy_cover;
	public GameObject scr06_btbtns;
	public GameObject item_brochure;
	public GameObject partsobj;
	public List<GameObject> pages;
	public List<SpriteRenderer>bookpage;

	}
	[SerializeField] St08ColObj st08col;
	[System.Serializable] public class St08ColObj
	{
		public Collider scr04_l_col;
		public Collider scr04_r_col;
		public Collider scr06_signboard_cover_col;
		
	}
	[SerializeField] St08TweenObj st08tween;
	[System.Serializable] public class St08TweenObj{
		public TweenPosition opencagedoor;
		public TweenPosition scr06_signboard_cover_top;
		public TweenPosition scr06_signboard_cover_under;
		public TweenRotation scr06_shingboard_keyrotaite;
	}



	public KeyInputSt08 KeyInput;
	public List<int> setkeyobj= new List<int>(){ 0,0,0,0,0,0};
	public List<GameObject> notzoomin;
	public List<GameObject> notzoomout;
	/// <summary>
	/// Ending step counter. ClearInputDoor raises it to 1, BackBtnAction runs the door at 1 and the
	/// clear at 3, and Door_Open_End supplies the step from 2 to 3.
	/// </summary>
	int endcnt;
	/// <summary>
	/// Index of the page BookPager shows next; it cycles 1, 2, 0.
	/// </summary>
	int bookpageinteger;
	bool keysetobj;
	bool opencagedoor;
	bool putseed;
	bool getkeymain;
	bool boxopenb;
	/// <summary>
	/// Set when the key is shown in the signboard without opening it; the next back press hides
	/// that key object again.
	/// </summary>
	bool ngkeyinput;
	/// <summary>
	/// True once the book has been paged; a back press returns it to page 0.
	/// </summary>
	bool farstpager;
	/// <summary>
	/// True while the cage is shown open; a back press with the upper screen down closes it and
	/// disables both cage colliders.
	/// </summary>
	bool morudoor;

	public GameObject girlface;
	public GameObject girllaugh;
	public GameObject boylaugh;
	/// <summary>
	/// Opening dialogue step: Start sets it to 1, BackBtnAction advances it through 11, and 12 or
	/// above means the opening is over.
	/// </summary>
	int opcnt;
	/// <summary>
	/// Makes the cage sound play only on the first opening since the upper screen last closed.
	/// </summary>
	bool cagefirst;
	//スタート
	protected override IEnumerator Start() {
	// The base setup must finish before the ui fields below are touched.
	yield return StartCoroutine( BaseStart());
		// The top toolbar stays hidden for the whole opening and is shown again at opening step
		// 11.
		ui.tool.top.obj.SetActive(false);
		ui.tool.move.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		ItemGet("item_Seed",false,false);
		ItemGet("item_Pliers",false,false);
		yield return new WaitForSeconds( 0.01f);
	//オープニング
		AudioController.Play("scene");
		// Moves from 0 to 1 so the first back press continues the dialogue.
		opcnt++;
		UpscreenShow("UP_St08_Op_Woman", "upscreen",false);
		TextShow("ステージ08開始",0,true);
	}
	//常に更新
	protected override void StageUpdate() {
	}

	//ギミック
	protected override void Gimmic(Transform obj3d = null,Transform obj2d = null){
		base.Gimmic(obj3d,obj2d);
		string gimmic3d = string.Empty;
		string gimmic2d = string.Empty;
		if(obj3d != null){
			gimmic3d = obj3d.name;
		}
		if(obj2d != null){
			gimmic2d = obj2d.name;
		}
	}
	//シーン切り替わり時の処理
	public override void LocationEvent(int screen_num){
		base.LocationEvent(screen_num);
	}
	//上画面タップ時の処理
	public override void TapBtnAction(string text_gimmic=""){
		base.TapBtnAction(text_gimmic);
	}
	//バックボタン時及び上画面を閉じたときの処理
	public override void BackBtnAction(){
		// The opening chain is else-if, but every block after it runs on each back press, whatever
		// step the opening is at.
		base.BackBtnAction();
	//オープニング
		if(opcnt==1){
			opcnt++;
		UpscreenShow("UP_St08_Op_Man", "upscreen",false);
		TextShow("ステージ08開始",2,true);
		        }else if(opcnt==2){
				opcnt++;
				UpscreenShow("UP_St08_Op_Woman", "upscreen",false);
		TextShow("ステージ08開始",4,true);
		        }else if(opcnt==3){
				opcnt++;
				UpscreenShow("UP_St08_Op_Man", "upscreen",false);
		TextShow("ステージ08開始",7,true);
		        }else if(opcnt==4){
				opcnt++;
				UpscreenShow("UP_St08_Op_Woman", "upscreen",false);
		TextShow("ステージ08開始",9,true);
		        }else if(opcnt==5){
				opcnt++;
				// girlface shows for step 5 only and is hidden at step 6; boylaugh and girllaugh,
				// turned on at steps 7 and 9, are not turned off here.
				girlface.SetActive(true);
				UpscreenShow("UP_St08_Op_Woman", "upscreen",false);
		TextShow("ステージ08開始",11,true);
		        }else if(opcnt==6){
				opcnt++;
				girlface.SetActive(false);
				UpscreenShow("UP_St08_Op_Man", "upscreen",false);
		TextShow("ステージ08開始",13,true);
		        }else if(opcnt==7){
				opcnt++;
				boylaugh.SetActive(true);
				UpscreenShow("UP_St08_Op_Man", "upscreen",false);
		TextShow("ステージ08開始",19,true);
		        }else if(opcnt==8){
				opcnt++;
				UpscreenShow("UP_St08_Op_Woman", "upscreen",false);
		TextShow("ステージ08開始",21,true);
		        }else if(opcnt==9){
				opcnt++;
				girllaugh.SetActive(true);
				UpscreenShow("UP_St08_Op_Woman", "upscreen",false);
		TextShow("ステージ08開始",23,true);
		        }else if(opcnt==10){
				opcnt++;
				// The current upper screen is closed before the hands screen opens.
				UpscreenClose(true);
				UpscreenShow("UP_St08_Op_Hands", "upscreen",false);
		TextShow("ステージ08開始",25,true);
		        }else if(opcnt == 11){
		// The last step fades the scene audio over 2 seconds, restores the toolbar and starts
		// IOPAfter, which begins gameplay music 2.5 seconds later.
		AudioController.Stop("scene", 2f);
		opcnt++;
			ui.tool.top.obj.SetActive(true);
			UpscreenClose(true);
			StartCoroutine(IOPAfter());
		}
	//オープニング ここまで
			if(ngkeyinput) {
				ngkeyinput=false;
				st08up.scr06_Signboard_Cover_Key.SetActive(false);
			}

	//壁の棚処理
		if(up_screen.isUp == false){
		if(st08up.scr03_UP_WallShelf_open != null){
		st08up.scr03_UP_WallShelf_open.SetActive(false);
		st08up.scr03_UP_WallShelf_close.SetActive(true);
	}
	// Cleared so reopening the cage plays its sound again.
	cagefirst=false;
	}
	// Set by OpenBoxScr06, so an open front-desk box closes on the next back press.
	if(boxopenb) {
		boxopenb = false;
		st08up.scr06_Frontdesk_Box_open.SetActive(false);
		st08up.scr06_Frontdesk_Box_close.SetActive(true);
	}
	//ラスト
		if(endcnt == 1){
		endcnt++;
		UpscreenClose(true);
			UpEventStop(true);
			ui.tool.move.obj.SetActive(false);
		StartCoroutine(Door_Open_End());
		}else if(endcnt==3){
		endcnt++;
		UpscreenClose(true);
			UpEventStop(true);
			ui.tool.move.obj.SetActive(false);
		StartCoroutine(Clear_Eight());
		}
		// With bookpageinteger at 0 and farstpager false, the next BookPager call starts at page 1
		// again.
		if(farstpager){
		MyExtention.SetActive(st08up.bookpage[0],true);
		MyExtention.SetActive(st08up.bookpage[1],false);
		MyExtention.SetActive(st08up.bookpage[2],false);
		farstpager=false;
		bookpageinteger=0;
		}
	//モルモット処理
		if(!up_screen.isUp){
		if(morudoor){
			morudoor=false;
		st08up.scr04_Cage_Close.SetActive(true);
			st08col.scr04_l_col.enabled=false;
			st08col.scr04_r_col.enabled=false;
		}
	}
	}
	IEnumerator IOPAfter(){
yield return new WaitForSeconds(2.5f);
	      AudioController.PlayMusic("gameplay");
	}

	/// <summary>
	/// In close-up with the paper shown, removes the paper from every view. Otherwise, with the
	/// pliers' "_u" entry in item_state and wire 1 present, cuts the wire. With the wire still
	/// present and no pliers, shows a hint. With the wire cut, toggles the open and closed shelf
	/// objects.
	/// </summary>
	public void WallShelfAction()
	{
		//御札接写時
		if(st08up.scr03_UP_WallShelf_OnPaper.activeSelf)
		{
			st08up.scr03_UP_WallShelf_OnPaper.SetActive(false);
			st08.scr00_wallpaper.SetActive(false);
				st08.scr03_wallpaper.SetActive(false);
			st08up.scr00_onavobe_paper.SetActive(false);
		}
		else if(!st08up.scr03_UP_WallShelf_OnPaper.activeSelf)	 //通常上げ下げ時
		{
		//ペンチ使用時
		if(item.item_state.Contains("item_Pliers_u") && st08up.scr03_UP_WallShelf_Wire_01.activeSelf)
		{
		  ItemUse("item_Pliers");
		  AudioController.Play("wire");
		  st08.scr03_wire.SetActive(false);
	 	st08.scr00wire_abo.SetActive(false);
		st08up.scr03_UP_WallShelf_Wire_01.SetActive(false);
		st08up.scr03_UP_WallShelf_Wire_02.SetActive(true);
		st08up.scr00_avobewire.SetActive(false);
		}
		else if(st08up.scr03_UP_WallShelf_Wire_01.activeSelf){
		TextShow("ステージ08セリフ",14,true);
		}
		else{
		st08up.scr03_UP_WallShelf_open.SetActive(!st08up.scr03_UP_WallShelf_open.activeSelf);
		st08up.scr03_UP_WallShelf_close.SetActive (!st08up.scr03_UP_WallShelf_close.activeSelf);
		AudioController.Play("wallshelf");
		}
		}
	}
	/// <summary>
	/// Takes the cut wire and shows it as a new item.
	/// </summary>
	public void GetWire()
	{
		st08up.scr03_UP_WallShelf_Wire_02.SetActive(false);
		ItemGet("item_Wire",false,true);
		UpscreenShow("item_Wire","upscreen",false);
		TextShow("アイテムゲット時St08",4,true);
	}
	/// <summary>
	/// getkeymain must be set here before GetPieceKey will give the second key part.
	/// </summary>
	public void GetKeyMain()
	{
		getkeymain= true;
		st08up.scr03_UP_WallShelf_Main.SetActive(false);
		ItemGet("item_Main_01",false,true);
		UpscreenShow("item_Main_01","upscreen",false);
		TextShow("アイテムゲット時St08",2,true);

	}
	/// <summary>
	/// A call while the cage is closed opens it, with sound only the first time. The colliders then
	/// follow the closed object: the left one is on while the cage is open, and the right one only
	/// until the seed is put.
	/// </summary>
	public void CageMorumottooo()
	{
		if(!morudoor){
			morudoor=true;
		st08up.scr04_Cage_Close.SetActive(false);
		if(!cagefirst){
			cagefirst=true;
		AudioController.Play("cage");
		}
		}
		if(st08up.scr04_Cage_Close.activeSelf)
		{
			st08col.scr04_l_col.enabled=false;
			st08col.scr04_r_col.enabled=false;
		}
		else if(st08up.scr04_Cage_Close.activeSelf==false)
		{
			st08col.scr04_l_col.enabled=true;
			if(!putseed)
			{
			st08col.scr04_r_col.enabled=true;
			}
		}


	}
	/// <summary>
	/// The first call plays the door tween and blocks upper-screen events for 1 second through
	/// CageOpenerAnim; later calls open the "UP_Scr06_R" screen instead.
	/// </summary>
	public void CageOpenGate()
	{
		if(!opencagedoor)
		{
			AudioController.Play("cage_slideopen");
			UpEventStop(true);
			st08tween.opencagedoor.PlayForward();
			opencagedoor=true;
			StartCoroutine(CageOpenerAnim());

		}
		else OnUpCommon("UP_Scr06_R");
	}
	IEnumerator CageOpenerAnim(){
			yield return new WaitForSeconds(1f);
			UpEventStop(false);
	}
	/// <summary>
	/// Needs the seed's "_u" entry. Disabling the right collider keeps the seed from being placed
	/// twice, and MorumottoAnim reopens events 2 seconds later.
	/// </summary>
	public void SeedForMorumotto()
	{
		if(item.item_state.Contains("item_Seed_u"))
		{
		UpEventStop(true);
		ItemUse("item_Seed");
		AudioController.Play("seed_put");
		putseed=true;
		st08up.scr04_seed_putdown.SetActive(true);
		st08col.scr04_r_col.enabled=false;
		StartCoroutine(MorumottoAnim());
 		}
	}
	IEnumerator MorumottoAnim()
	{
	yield return new WaitForSeconds(1f);

		// After 1 second, leaves the upper screen and swaps scr04_morumotto01 for
		// scr04_morumotto02.
		UpscreenBack();
		AudioController.Play("rat");
		st08up.scr04_morumotto01.SetActive(false);
		st08up.scr04_holein_morumotto.SetActive(false);
		st08up.scr04_morumotto02.SetActive(true);
		yield return new WaitForSeconds(1f);
		UpEventStop(false);
		TextShow("ステージ08セリフ",0,true);
	}
	/// <summary>
	/// Works only after the seed is put. With the wire's "_u" entry, it trades the wire for the
	/// parts; otherwise it shows a hint.
	/// </summary>
	public void GetBoxParts()
	{
		if(putseed)
		{
			if(item.item_state.Contains("item_Wire_u"))
			{
				ItemGet("item_Parts",false,true);
				ItemUse("item_Wire");	
				st08up.partsobj.SetActive(false);
				st08up.scr04_box_parts.SetActive(false);
				UpscreenShow("item_Parts","upscreen",false);
				TextShow("アイテムゲット時St08",8,true);
			}
			else 
			{
				TextShow("ステージ08セリフ",2,true);
			}
		}
	}
	public void GetBrochure()
	{
		st08up.scr06_Frontdesk_Brochure_01.SetActive(false);
		st08up.scr06_Frontdesk_Brochure_02.SetActive(false);
		ItemGet("item_Brochure",false,true);
		UpscreenShow("item_Brochure","upscreen",false);
		TextShow("アイテムゲット時St08",0,true);
	}
	/// <summary>
	/// Once the parts are attached, toggles the box and sets boxopenb so a back press closes it.
	/// With the parts' "_u" entry, it attaches them; otherwise it shows a hint.
	/// </summary>
	public void OpenBoxScr06()
	{
		if(st08up.scr06_set_Parts01.activeSelf)
		{
			boxopenb =true;
		st08up.scr06_Frontdesk_Box_open.SetActive(!st08up.scr06_Frontdesk_Box_open.activeSelf);
		st08up.scr06_Frontdesk_Box_close.SetActive (!st08up.scr06_Frontdesk_Box_close.activeSelf);
		AudioController.Play("box_open");
		}
		else if(item.item_state.Contains("item_Parts_u")){
		ItemUse("item_Parts");
		AudioController.Play("attachment");
		TextShow("ステージ08セリフ",6,true);
			st08up.scr06_set_Parts01.SetActive(true);
			st08up.scr06_set_Parts02.SetActive(true);
		}
		else
		{
		TextShow("ステージ08セリフ",4,true);
		}
	}
	/// <summary>
	/// Needs getkeymain; trades item_Main_01 for item_Main_02.
	/// </summary>
	public void GetPieceKey()
	{
		if(getkeymain)
		{
		st08up.scr06_Piece_key.SetActive(false);
		ItemGet("item_Main_02",false,true);
		ItemUse("item_Main_01");
		UpscreenShow("item_Main_02","upscreen",false);
		TextShow("アイテムゲット時St08",6,true);
		}
		else
		{
			TextShow("ステージ08セリフ",6,true);
		}
	}
	/// <summary>
	/// With item_Main_02 selected, the code check goes to KeyInput.BtnCheck. With only
	/// item_Main_01, the key is shown with a message and ngkeyinput set. With neither, nothing
	/// happens.
	/// </summary>
	public void KeyAnswerCheck()
	{
		if(item.item_state.Contains("item_Main_02_u"))
		{
			KeyInput.BtnCheck();
		}
		else if(item.item_state.Contains("item_Main_01_u"))
		{
			ngkeyinput = true;
			st08up.scr06_Signboard_Cover_Key.SetActive(true);
			TextShow("ステージ08セリフ",8,true);
		}
	}
	public void KeyAnswerOk()
	{
		ItemUse("item_Main_02");
		UpEventStop(true);
		// Disabling the cover collider keeps the solved signboard from being used again.
		st08col.scr06_signboard_cover_col.enabled = false;
		st08up.scr06_Signboard_Cover_Key.SetActive(true);
		StartCoroutine(ShingBoardKeyAnim());
	}

	public void KeyAnswerng()
	{
			ngkeyinput = true;
		st08up.scr06_Signboard_Cover_Key.SetActive(true);
		TextShow("ステージ08セリフ",8,true);
	}
	/// <summary>
	/// Timeline: the key turns, a sound plays at 1 s, the cover halves slide at 1.5 s, and at 2.7 s
	/// the dummy cover gives way to the buttons and events resume.
	/// </summary>
	IEnumerator ShingBoardKeyAnim(){
		st08tween.scr06_shingboard_keyrotaite.PlayForward();
		yield return new WaitForSeconds(1f);
		AudioController.Play("key");
		yield return new WaitForSeconds(0.5f);
		st08tween.scr06_signboard_cover_top.PlayForward();
		st08tween.scr06_signboard_cover_under.PlayForward();
		AudioController.Play("autoopen");
		st08.scr06_tenkeycover.SetActive(false);
		yield return new WaitForSeconds(1.2f);
		st08up.scr06_damy_cover.SetActive(false);
		st08up.scr06_btbtns.SetActive(true);
		UpEventStop(false);
		TextShow("ステージ08セリフ",10,true);
	}
	public void ClearInputDoor(){
		// The first call sets endcnt to 1, so the back press after this text starts the door
		// sequence.
		endcnt++;
		TextShow("共通セリフ",0,true);
	}
	/// <summary>
	/// Hides all three pages and then shows one. The first call after a reset shows page 1, the
	/// next page 2 with a message, and then page 0, so bookpageinteger cycles 1, 2, 0.
	/// </summary>
	public void BookPager()
	{
		AudioController.Play("paper");
		MyExtention.SetActive(st08up.bookpage[0],false);
		MyExtention.SetActive(st08up.bookpage[1],false);
		MyExtention.SetActive(st08up.bookpage[2],false);
		if(!farstpager){
		farstpager=true;
		bookpageinteger=1;
		}
		MyExtention.SetActive(st08up.bookpage[bookpageinteger],true);
		if(bookpageinteger==2)
		{
		  TextShow("ステージ08セリフ",12,true);
		  bookpageinteger=0;
		}
		else{
		  bookpageinteger++;
		}
	}
	public void ActionBrochure()
	{
		st08up.item_brochure.SetActive(!st08up.item_brochure.activeSelf);
	}

	IEnumerator Door_Open_End()
	{
		yield return new WaitForSeconds(1f);
		st08.scr06_open_door.SetActive(true);
		AudioController.Play("lastdoor");
		yield return new WaitForSeconds(1.5f);
		UpscreenShow("Up_Text","upscreen",false);
		TextShow("ステージ08クリア",0,true);
		// Moves endcnt from 2 to 3, so the next back press starts Clear_Eight.
		endcnt++;

	}

	IEnumerator Clear_Eight()
	{
		yield return new WaitForSeconds(1.5f);
		yield return StartCoroutine(ui.fade.FadeOut(2f));
		yield return new WaitForSeconds(2f);
		// ServerSend is started without waiting; the save and scene move follow at once.
		StartCoroutine(clear.ServerSend());
		clear.StageSave();
		yield return StartCoroutine(SceneMove("Ending"));
	}

	public void SCR08BtnMoveLeft()
	{
	  // Stopping first makes repeated presses restart the sound from its beginning.
	  AudioController.Stop("move_floor");
	  AudioController.Play("move_floor");
	  LocationMove("left");
	}

	IEnumerator BaseStart()
	{
		// Returns the base Start enumerator so the overriding Start can run it as a coroutine.
		return base.Start();
	}
}
