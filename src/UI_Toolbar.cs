/*
 * Lays out and toggles an NGUI toolbar made of a top bar, a bottom bar with a text frame, movement
 * buttons and action buttons. Init places the bars by setting absolute anchor offsets. The offsets
 * come from ActData values and differ for the title screen (stage_num -1), phones and tablets.
 * Init then hides every panel. When the ads-removed flag is set, IAPAfterToolBar replaces those
 * offsets with fixed values, applies them at once and disables the two cover sprites. Afterwards,
 * callers choose move or action mode, which button shows in that mode, and the location label
 * text.
 */
using UnityEngine;

public class UI_Toolbar : MonoBehaviour
{
	public GameObject obj;
	public TopToolbar     top;
	public BottomToolbar  bottom;
	public BtnMove        move;
	/// <summary>
	/// These cover sprites are only touched by IAPAfterToolBar, which disables both.
	/// </summary>
	public UI2DSprite topcover;
	public UI2DSprite btmcover;
	public BtnAction      action;
	
	[System.Serializable]
	public struct TopToolbar
	{
		public GameObject obj;
		public GameObject menu;
		public UILabel    location_label;
	}
	
	[System.Serializable]
	public struct BottomToolbar
	{
		public GameObject obj;
		public GameObject text_frame;
		public TweenAlpha popup_frame;
		public GameObject chara_frame;
	}
	
	[System.Serializable]
	public struct BtnMove
	{
		public GameObject obj;
		public GameObject btn_left;
		public GameObject btn_right;
		public GameObject btn_center;
	}
	
	[System.Serializable]
	public struct BtnAction
	{
		public GameObject obj;
		public GameObject btn_tap;
		public GameObject btn_back;
		public GameObject btn_close;
	}
	public void Init()
	{
		// These are pixel shifts read from ActData. On tablets, tool_bottom is replaced by
		// tool_bottom_ipad before it is used.
		int top_num=Act.ActData.GetInt("tool_top");
		int bottom_num=Act.ActData.GetInt("tool_bottom");

		UI2DSprite   spr_top=top.obj.GetComponent<UI2DSprite>();
		UI2DSprite   spr_bottom=bottom.obj.GetComponent<UI2DSprite>();
		UI2DSprite   spr_move=move.obj.GetComponent<UI2DSprite>();
		UI2DSprite   spr_action=action.obj.GetComponent<UI2DSprite>();
		UI2DSprite   spr_text_flame=bottom.text_frame.GetComponent<UI2DSprite>();

		//開始画面なら
		if(GameEngine.stage_num==-1)
		{
			// The title screen uses fixed offsets and leaves the text frame's anchors as they
			// were.
			spr_top.topAnchor.absolute=0;
			spr_top.bottomAnchor.absolute=-92;
			spr_bottom.topAnchor.absolute=180;
			spr_bottom.bottomAnchor.absolute=0;
		}
//iPad以外の端末なら
		else if(!DeviceInfo.IsTablet)
	    	{
			// Both edges of each bar move by the same amount, so the top bar keeps a height of 92
			// and the bottom bar 80. Example: top_num 30 gives top anchors -30 and -122, and
			// bottom_num 20 gives the bottom bar 100..20 and the text frame 234..100.
			spr_top.topAnchor.absolute=-top_num;
			spr_top.bottomAnchor.absolute=-92-top_num;
			spr_bottom.topAnchor.absolute=80+bottom_num;
			spr_bottom.bottomAnchor.absolute=bottom_num;
			spr_text_flame.topAnchor.absolute=214+bottom_num;
			spr_text_flame.bottomAnchor.absolute=80+bottom_num;
	    	}
		else if(DeviceInfo.IsTablet)
		{
			// Tablets leave the top bar's anchors unchanged and shift only the bottom bar and the
			// text frame.
			bottom_num=Act.ActData.GetInt("tool_bottom_ipad");
			spr_bottom.topAnchor.absolute=80+bottom_num;
			spr_bottom.bottomAnchor.absolute=bottom_num;
			spr_text_flame.topAnchor.absolute=214+bottom_num;
			spr_text_flame.bottomAnchor.absolute=80+bottom_num;
		}

		// This runs after the layout above, so its fixed offsets replace the ones just set.
		if(IAPExtention.GetRemoveAdsFlug()==true)
		{
			IAPAfterToolBar();
		}

	    	// Every panel starts hidden, and ChangeBtnMode later reveals either the move panel or
	    	// the action panel.
	    	top.obj.SetActive(false);
	    	bottom.obj.SetActive(false);
	    	move.obj.SetActive(false);
	    	action.obj.SetActive(false);
	    	bottom.text_frame.SetActive(false);
	}

	//モードによってボタンを切り替える
	public void ChangeBtnMode(string mode)
	{
		// Only "action" and "move" are handled, and this method never shows both panels together.
		// Any other string leaves both panels as they are.
		if (mode=="action")
		{
			move.obj.SetActive(false);
			action.obj.SetActive(true);
		}
		else if (mode=="move")
		{
			move.obj.SetActive(true);
			action.obj.SetActive(false);	
		}
	}
	
	//アクションボタンの表示をボタン名によって切り替える
	public void ChangeBtnAction(string btn_name)
	{
	    	//一旦すべて非表示
	    	action.btn_tap.SetActive(false);
	    	action.btn_back.SetActive(false);
	    	action.btn_close.SetActive(false);
	    
	    	//１つだけを表示
	    	if(btn_name=="tap")
	    	{
	       		// An unknown name leaves all three buttons hidden, because they were all cleared
	       		// first.
	       		action.btn_tap.SetActive(true);
	    	}
	    	else if(btn_name=="back")
	    	{
		   	action.btn_back.SetActive(true);
	    	}
	    	else if (btn_name=="close")
	    	{
		   	action.btn_close.SetActive(true);
	    	}
	}

	public void ChangeBtnMove(int screen_num,int stage_num)
	{
		//ボタンを一旦非表示
		move.btn_left.SetActive(false);
		move.btn_right.SetActive(false);
		move.btn_center.SetActive(false);
		
    		// Stage 0 or below, or a screen_num outside 0-10, leaves all three move buttons
    		// hidden. Example: screen 6 shows left and right, and screen 10 shows left only,
    		// except on stage 8, where right shows as well.
    		if(stage_num>0)
    		{
			switch(screen_num)
    			{    
				//左ボタン
        			case 0:
                
                			move.btn_left.SetActive(true);
            				break;
                        
				//右ボタン
        			case 1:
                
                			move.btn_right.SetActive(true);
            				break;
                        
				//左ボタン        
        			case 2:
                			move.btn_left.SetActive(true);
            				break;
                        
				//右ボタン        
        			case 3:
                			move.btn_right.SetActive(true);
            				break;
                        
				//右ボタン        
        			case 4:

                			move.btn_right.SetActive(true);
            				break;
                        
				//真ん中に一つ出す        
        			case 5:

                			move.btn_center.SetActive(true);
            				break;
                        
				//左右に2つ        
        			case 6:
                
                			move.btn_right.SetActive(true);
                			move.btn_left.SetActive(true);
            				break;
                        
				//真ん中に一つ        
        			case 7:
                
                			move.btn_center.SetActive(true);
            		
					break;
                        
				//左に一つ。これで終わり        
        			case 8:
                
                			move.btn_left.SetActive(true);
            				break;
                        
				//右に一つ。これで終わり        
        			case 9:
                
                			move.btn_right.SetActive(true);
            				break;
                        
				//左に一つ。多いとこは右にもう一つ        
        			case 10:
                			move.btn_left.SetActive(true);
                
                			if(stage_num==8)//8-6計測室
                			{
                    				move.btn_right.SetActive(true);
                			}
            				break;
        			default:
           				break;
			}
		}
	}
		
	//ロケーションラベルを変更する

	public void ChangeLocationLabel(string name)
	{
		// Sets the top bar's label text directly, as given.
		top.location_label.text=name;
	}

    	public void ChangeLocationName(int locnum)
    	{
    	}

	public void IAPAfterToolBar()
	{
		UI2DSprite spr_top=top.obj.GetComponent<UI2DSprite>();
		UI2DSprite spr_bottom=bottom.obj.GetComponent<UI2DSprite>();
		UI2DSprite spr_move=move.obj.GetComponent<UI2DSprite>();
		UI2DSprite spr_action=action.obj.GetComponent<UI2DSprite>();
		UI2DSprite spr_text_flame=bottom.text_frame.GetComponent<UI2DSprite>();

		//開始画面なら
		if(GameEngine.stage_num==-1)
		{
			spr_top.topAnchor.absolute=0;
			spr_top.bottomAnchor.absolute=-92;
			spr_bottom.topAnchor.absolute=180;
			spr_bottom.bottomAnchor.absolute=0;
		}
//iPad以外の端末なら
		else if(!DeviceInfo.IsTablet)
		{
			// This matches Init's phone layout with top_num 20 and bottom_num 50. For example, the
			// text frame's top anchor is 214+50 = 264.
			spr_top.topAnchor.absolute=-20;
			spr_top.bottomAnchor.absolute=-112;
			spr_bottom.topAnchor.absolute=130;
			spr_bottom.bottomAnchor.absolute=50;
			spr_text_flame.topAnchor.absolute=264;
			spr_text_flame.bottomAnchor.absolute=130;
		}
		else if(DeviceInfo.IsTablet)
		{
			// This matches Init's tablet layout with bottom_num 0.
			spr_bottom.topAnchor.absolute=80;
			spr_bottom.bottomAnchor.absolute=0;
			spr_text_flame.topAnchor.absolute=214;
			spr_text_flame.bottomAnchor.absolute=80;
		}
		

		//ツールバーを更新する
		spr_top.updateAnchors=UIRect.AnchorUpdate.OnUpdate;
		// Each sprite is switched to OnUpdate, its anchors are recomputed now from the new
		// offsets, and then it is set back to OnStart. The move and action sprites get the same
		// refresh even though their offsets are not changed here.
		spr_top.UpdateAnchors();
		spr_top.updateAnchors=UIRect.AnchorUpdate.OnStart;

		spr_bottom.updateAnchors=UIRect.AnchorUpdate.OnUpdate;
		spr_bottom.UpdateAnchors();
		spr_bottom.updateAnchors=UIRect.AnchorUpdate.OnStart;


		spr_text_flame.updateAnchors=UIRect.AnchorUpdate.OnUpdate;
		spr_text_flame.UpdateAnchors();
		spr_text_flame.updateAnchors=UIRect.AnchorUpdate.OnStart;


		spr_move.updateAnchors=UIRect.AnchorUpdate.OnUpdate;
		spr_move.UpdateAnchors();
		spr_move.updateAnchors=UIRect.AnchorUpdate.OnStart;

		spr_action.updateAnchors=UIRect.AnchorUpdate.OnUpdate;
		spr_action.UpdateAnchors();
		spr_action.updateAnchors=UIRect.AnchorUpdate.OnStart;

		// The covers are hidden only on this ads-removed path, and Init never re-enables them.
		topcover.enabled=false;
		btmcover.enabled=false;
	}
}
