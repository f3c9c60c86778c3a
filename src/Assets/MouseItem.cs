/*
 * Carries the item or tool cursor attached to the pointer. SetItem loads an item name, quantity
 * and optional object, and Update draws its sprite on the MouseHandle object and a tool sprite on
 * CursorMove at the pointer. MakeWorldItem places copies where the camera ray meets a tagged
 * collider. Placing with rows set leaves a pending start point, and the next left click in Update
 * hands it to finishWorldItem to fill the line between the two clicks. Reset hands any remaining
 * quantity back to the inventory and parks both pointer objects at z 500, out of view; releasing
 * the left button triggers it unless capture or a pending row holds it off.
 */
using UnityEngine;
public class MouseItem : MonoBehaviour
{

public string ItemName="empty";
public bool hold=true;
public int quantity;
public int selectedone;
public bool harvesting;
public float leng=4.5f;
public AudioClip c;
public int cursorI=-1;
public bool MapRun=false;
public bool capture=false;
/// <summary>
/// Throttles the hidden-pointer check in Update, which re-arms it with Start each time CheckStatus
/// reports true.
/// </summary>
private CustomText.TimeKeeper tmk= new CustomText.TimeKeeper();
/// <summary>
/// Throttles the mouseActive sample in Update, which re-arms it for 1.25 seconds after each sample.
/// </summary>
private CustomText.TimeKeeper Mousetmk= new CustomText.TimeKeeper();
/// <summary>
/// Offset for the held item: its y is added both to the drawn sprite position and to the placement
/// ray, so what is placed lines up with what is shown. Reset parks it at z 500 when nothing is
/// held.
/// </summary>
private Vector3 orgn;
private Vector3 vpt;
private Vector3 scaleOne = new Vector3(0.1f,0.1f,0.1f);
/// <summary>
/// Last hit point from MakeWorldItem; finishWorldItem uses it as the start of a row.
/// </summary>
private Vector3 placedPoint;
public InventorySquares inventory;
private ItemLibrary library;
private GameObject cont;
private GameObject rowItem;
private GameObject rowItemExt;
public GameObject g2;
public ItemSlot itemSlot;
public Sprite[] cursors;
/// <summary>
/// True while a row start is placed and the second click is awaited; it also blocks the release
/// Reset at the end of Update.
/// </summary>
private bool next=false;
private GameObject mover;
private GameObject cursorMove;
private Vector2 lastMouse;
private Vector3 lastPlayer;
private Transform player;
void Start () {
GameObject container = GameObject.Find("container");
if(container!=null)inventory = container.GetComponent<InventorySquares>();
GameObject g= UnityEngine.GameObject.Find("Buildings");
if(g!=null){buildTr=g.transform;}

mover=GameObject.Find("MouseHandle");
cursorMove=GameObject.Find("CursorMove");

GameObject gb= UnityEngine.GameObject.Find("Body");
if(gb!=null){
  player=gb.transform;
  lastPlayer=player.position;
}

PlanetSelect planet=FindObjectOfType<PlanetSelect>();
library = FindObjectOfType<ItemLibrary>();
lastMouse=Input.mousePosition;
// When the planet's underworld value is below -50 and more than one MouseItem exists, this object
// is destroyed.
if(planet!=null && planet.underworld<-50 && FindObjectsOfType(GetType()).Length>1){Destroy(base.gameObject);}

tmk.Start(.25f);
Mousetmk.Start(1f);
	}
/// <summary>
/// Sets the item without touching g2, so any object held from an earlier call stays attached.
/// </summary>
public void SetItem(string Item, int qty, GameObject g, Vector3 v) {
ItemName=Item;
quantity = qty;
orgn=v;
updateColor();

Debug.Log("Setitem");

}

public void SetItem(string Item, int qty, GameObject g,Vector3 v,bool prefab) {

Debug.Log("Setitem1");
ItemName=Item;
quantity=qty;
g2=g;
// With prefab set, a copy is made and parked at z 500 instead of holding the passed object itself.
if(prefab)
{g2 = Instantiate(g,new Vector3(0f,0f,500f),g.transform.rotation);}
orgn=v;
updateColor();

}

public void SetItem(string Item, int qty, GameObject g,bool prefab) {
Debug.Log("Setitem2");
ItemName=Item;
quantity=qty;
g2=g;
if(prefab)
{g2 = Instantiate(g,new Vector3(0f,0f,500f),g.transform.rotation);}
// The offset is taken from the held object's own local position.
orgn=g2.transform.localPosition;
updateColor();

}
public void SetItem(string Item, int qty,float y, GameObject g,bool prefab) {
Debug.Log("Setitem3");
ItemName=Item;
quantity=qty;
// The previous held object is destroyed before the new one replaces it. y raises the offset: a
// local y of 1 with y 0.5 gives orgn.y 1.5.
if(g2!=null){Destroy(g2.gameObject);}
g2=g;
if(prefab)
{g2 = Instantiate(g,new Vector3(0f,0f,500f),g.transform.rotation);}
orgn=g2.transform.localPosition;
orgn=new Vector3(orgn.x,orgn.y+y,orgn.z);
updateColor();

}
/// <summary>
/// Resets the pointer sprite to opaque white, then applies the library item's color when it asks
/// for a color override; an unknown name leaves it white.
/// </summary>
public void updateColor()
{

GameObject g=mover;
g.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);

GameItem gm =library.GetItemByName(ItemName);
if(gm!=null && gm.ColorOver==true){
	g.GetComponent<SpriteRenderer>().color=gm.Color;
}
}
/// <summary>
/// For example, (255,128,0,255) gives (1, about 0.502, 0, 1).
/// </summary>
public Color FromValue(int r, int g, int b, int a)
{
 // Be sure to initialize them in 0..1 range since this is what Color structure 
 // expects.
 return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
}
void PlaySound()
{
GameObject g;
g = GameObject.Find("SoundFX");
 
g.GetComponent<AudioSource>().clip = c;
g.GetComponent<AudioSource>().Play();
}
public bool MakeWorldItem(GameObject g,string tag="Untagged"){

GameObject mc;
mc = GameObject.Find("Main Camera");
Debug.Log("make");
bool detect=false;
RaycastHit[] hits;
Ray ph;
Vector2 v = Input.mousePosition;
ph=mc.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
// The ray start is raised by orgn.y, the same offset Update draws the pointer sprite with.
ph.origin=ph.origin+new Vector3(0f,orgn.y,0f);
hits = Physics.RaycastAll( ph, 60 ); // All 3D colliders a distance of 60 in front of the camera
if ( hits.Length != 0 )
{
	for(int i=0;i<hits.Length;i++){
// Takes the first hit in array order that carries the tag; RaycastAll results are not sorted by
// distance.
if(hits[i].transform.tag==tag){placedPoint=hits[i].point;detect=true;break;}
	}
	if(detect){
GameObject gb;
// The copy is placed 0.3 units back on z from the hit point; the next overload takes this shift as
// z.
gb = Instantiate(g,placedPoint-new Vector3(0f,0f,.3f),g.transform.rotation);
gb.transform.parent=buildTr;
PlaySound();
}
}
// Without hold the item is dropped after one placement; with hold it stays for repeated placing.
if(hold==false){Reset();}
return detect;
}
public bool MakeWorldItem(GameObject g, float z, string tag="Untagged"){
Debug.Log("make");
GameObject mc = GameObject.Find("Main Camera");
Ray ph;
bool detect=false;
RaycastHit[] hits;
Vector2 v = Input.mousePosition;
ph=mc.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
ph.origin=ph.origin+new Vector3(0f,orgn.y,0f);
hits = Physics.RaycastAll( ph, 60 ); // All 3D colliders a distance of 60 in front of the camera
if ( hits.Length != 0 )
{
	for(int i=0;i<hits.Length;i++){
if(hits[i].transform.tag==tag){placedPoint=hits[i].point;detect=true;break;}

	}
	if(detect){
GameObject gb;
gb = Instantiate(g,placedPoint-new Vector3(0f,0f,z),g.transform.rotation);
gb.transform.parent=buildTr;
PlaySound();
}
}
if(hold==false){Reset();}

return detect;
}

/// <summary>
/// Places the first piece at the raw hit point, without the orgn.y lift. With rows true, it stores
/// the prefabs and sets next, so the following click completes the row.
/// </summary>
public void MakeWorldItem(GameObject g,GameObject gext, float z,bool rows, string tag="Untagged"){
Debug.Log("make");
GameObject mc = GameObject.Find("Main Camera");
Ray ph;
bool detect=false;
RaycastHit[] hits;
Vector2 v = Input.mousePosition;
ph=mc.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
hits = Physics.RaycastAll( ph, 60 ); // All 3D colliders a distance of 60 in front of the camera
if ( hits.Length != 0 )
{
	for(int i=0;i<hits.Length;i++){
if(hits[i].transform.tag==tag){placedPoint=hits[i].point;detect=true;break;}

	}
	if(detect){
GameObject gb;
gb = Instantiate(g,placedPoint,g.transform.rotation);
	
	gb.transform.parent=buildTr;
	rowItem=g;
	rowItemExt=gext;
	next=rows;
	PlaySound();
	}
	
}
if(hold==false){Reset();}
}
/// <summary>
/// Fills the line from placedPoint to the new hit with copies every 0.5 units, stepping back from
/// the new hit. With a distance of 2, copies go at 0.5, 1.0 and 1.5 units from the end; the end
/// point itself gets none.
/// </summary>
public void finishWorldItem(GameObject g,GameObject gext, float z,bool rows, string tag="Untagged"){
GameObject mc = GameObject.Find("Main Camera");
Ray ph;
RaycastHit[] hits;
Vector2 v = Input.mousePosition;
ph=mc.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
Vector3 vb=new Vector3();
hits = Physics.RaycastAll( ph, 60 ); // All 3D colliders a distance of 60 in front of the camera
if ( hits.Length != 0 ) {
for(int i=0;i<hits.Length;i++){
	if(hits[i].transform.tag==tag){vb=hits[i].point;break;}
}
vb=vb-new Vector3(0f,0f,z);
float dist=Vector3.Distance(placedPoint,vb);			

Vector3 vpc=new Vector3();
Vector3 vdf=Direction(placedPoint,vb);
for (float unit = .5f; unit < dist; unit += .5f)
{
vpc=new Vector3(vb.x-unit*vdf.x,vb.y-unit*vdf.y,vb.z-unit*vdf.z);
GameObject gb;
gb = Instantiate(g,vpc-new Vector3(0f,0f,z),g.transform.rotation);
gb.transform.parent=buildTr;
}


rowItem=null;
rowItemExt=null;
PlaySound();
}
// Reset runs whether or not the ray hit anything.
Reset();
}

public void Reset(){
// Remaining quantity goes back to the inventory before it is zeroed.
if(ItemName != "empty" && quantity!=0)inventory.AddItem(ItemName,quantity,true,true);
quantity=0;
mover.GetComponent<SpriteRenderer>().sprite =null;
cursorMove.GetComponent<SpriteRenderer>().sprite =null;
// Both pointer objects are parked at z 500, the same out-of-view spot used for fresh prefab
// copies.
mover.transform.position=new Vector3(0f,0f,500f);
cursorMove.transform.position=new Vector3(0f,0f,500f);
capture=false;
if(hold==false){
ItemName="empty";
Destroy(g2);
}
if(ItemName=="empty"){orgn=new Vector3(0f,0f,500f);}
cursorI=-1;

}

public bool CheckForTagHit(string tag)
{
	GameObject mc;
	mc = GameObject.Find("Main Camera");

	bool hit=false;
	RaycastHit[] hits;
	Vector2 v = Input.mousePosition;
	hits = Physics.RaycastAll( mc.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), 60 ); // All 3D colliders a distance of 60 in front of the camera
	if ( hits.Length != 0 )
	{
		for(int i=0;i<hits.Length;i++){
			if(hits[i].transform.tag==tag){hit=true;}
			
		}
	}
	return hit;
}


/// <summary>
/// Casts a 2D ray forward from 20 units behind the UI camera at the pointer, and any 2D collider
/// not tagged crop counts as UI. Without a "Camera" object it reports false.
/// </summary>
public bool CheckForUI()
{

Vector2 v = Input.mousePosition;
Vector3 worldPoint=new Vector3(0f,0f,0f);
bool hit=false;

GameObject camera=GameObject.Find("Camera");
if(camera!=null){
	worldPoint = camera.GetComponent<Camera>().ScreenToWorldPoint(v);
worldPoint.z=camera.transform.position.z-20f;
RaycastHit2D hits = Physics2D.Raycast(worldPoint, Vector3.forward,80);
	if(hits)
	{
	if(hits.transform.tag!="crop"){hit=true;}
	}else
	{ 
	return false;

	}
}

return hit;
}

bool mouseActive=false;
private Transform buildTr;
public bool IsMouseActive(){
  return mouseActive;
}

/// <summary>
/// Maps a tool name to a cursor index only when nothing is held or the name is trash, and clears
/// the cursor when UI is under the pointer. fish sets index 0 only from -1 or 0; from rock (1) it
/// falls to the last branch, which clears the cursor and calls Reset. With an item held, "n" clears
/// only the trash cursor.
/// </summary>
public void SetCursor(string crs){
if(ItemName=="empty" || crs=="trash"){
if(!CheckForUI()){

    if(crs=="fish" && cursorI<=0){
      cursorI = 0;
    }
    else if(crs=="rock"){
      cursorI = 1;
    }
    else if(crs=="tree"){
      cursorI = 2;
    }
    else if(crs=="harvest"){
      cursorI = 3;
    }
    else if(crs=="trash"){
      cursorI = 4;
    }
    else{
      cursorI = -1;
      Reset();
    }
  }else{
    cursorI = -1;
    cursorMove.GetComponent<SpriteRenderer>().sprite =null;
    cursorMove.transform.position=new Vector3(0f,0f,500f);
  }
}
else if(cursorI==4 && crs =="n")
{
  cursorI = -1;
  cursorMove.GetComponent<SpriteRenderer>().sprite =null;
  cursorMove.transform.position=new Vector3(0f,0f,500f);
}

}

/// <summary>
/// Returns the point at the given distance from start toward end: start at the origin, end (4,0,0)
/// and distance 1 give (1,0,0).
/// </summary>
Vector3 pointalong(Vector3 start, Vector3 end, float distance)
{
	float x, y, z,dist;

	x = end.x - start.x;
	y = end.y - start.y;
	z = end.z - start.z;
	
	dist=Vector3.Distance(start, end);
	x /= dist;
	y /= dist;
	z /= dist;
	return new Vector3(start.x + x * distance, start.y + y * distance, start.z + z * distance);
}

/// <summary>
/// Returns the unit vector from start to end; equal points give a zero length to divide by.
/// </summary>
Vector3 Direction(Vector3 start, Vector3 end)
{
  float x, y, z,dist;
  
  x = end.x - start.x;
  y = end.y - start.y;
  z = end.z - start.z;
  
  dist=Vector3.Distance(start, end);
  x /= dist;
  y /= dist;
  z /= dist;
  
  return new Vector3(x,y,z);
}
void Update()
{

	if(mover==null)
	mover=GameObject.Find("MouseHandle");
	if(cursorMove==null)
	cursorMove=GameObject.Find("CursorMove");

  // Every 1.25 seconds, flags activity when the pointer moved over 40 pixels or the player over 2
  // units since the last sample. A move from (100,100) to (130,130) is about 42.4 pixels, so it
  // counts.
  if(Mousetmk.CheckStatus() == true)
{

    if(player==null){
      GameObject gb= UnityEngine.GameObject.Find("Body");
      if(gb!=null){
        player=gb.transform;
        lastPlayer=player.position;
      }
    }else{
      Vector3 nPlayer= player.position;
      Vector2 mPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);

      float mdiff=Vector2.Distance(lastMouse,mPos);
      float pdiff=Vector3.Distance(lastPlayer,nPlayer);
      if(mdiff>40f || pdiff>2f){
        mouseActive=true;
      }else{
        mouseActive=false;
      }
      lastMouse=mPos;
      lastPlayer=nPlayer;
    }
    Mousetmk.Start(1.25f);
 }

  
// With nothing held, parks both pointer objects every half second and drops the cursor when over
// UI.
if(tmk.CheckStatus() == true && ItemName=="empty" ){
if(CheckForUI()){
    cursorI=-1;
}
if(mover!=null){
  mover.transform.position=new Vector3(0f,0f,500f);
}
if(cursorMove!=null){

  cursorMove.transform.position=new Vector3(0f,0f,500f);
}
tmk.Start(.5f);
}


if(ItemName!="empty" || cursorI!=-1){

// A pending row is finished by the next left press that is not over UI.
if(next){
if(Input.GetMouseButtonDown(0) && !CheckForUI()){
finishWorldItem(rowItem,rowItemExt,0f,true,"floor");
next=false;
}
}
if(cursorI!=-1 || ItemName!="empty"){
Vector2 vn = Input.mousePosition;
// MapRun uses the "Camera" view and puts the pointer at z -31; otherwise the "Main Camera" view at
// z -7 is used.
if(MapRun){
vpt=GameObject.Find("Camera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(vn.x,vn.y,leng));
vpt= new Vector3(vpt.x,vpt.y,-31f);
SpriteRenderer sr= mover.GetComponent<SpriteRenderer>();
SpriteRenderer crs= cursorMove.GetComponent<SpriteRenderer>();


// A held item prefers its magnetic image and falls back to its inventory image.
if(ItemName!="empty"){
  GameItem gm= library.GetItemByName(ItemName);
  if(gm!=null){
    if(gm.MagneticImage!=null){
      sr.sprite =gm.MagneticImage;
    }
    else{
      sr.sprite =gm.InventoryImage;
    }
  }
   
}
else if(g2!=null){
  SpriteRenderer gs= g2.GetComponent<SpriteRenderer>();
  if(gs!=null){
    sr.sprite=gs.sprite;
  }
}
// When no sprite was found, the library images are tried again, and the held object is moved onto
// the pointer in their place.
if(sr.sprite==null){
mover.transform.localScale=scaleOne;
if(sr.sprite==null){
  GameItem gm = library.GetItemByName(ItemName);
  if(gm!=null){
    sr.sprite =gm.MagneticImage;
    if(sr.sprite==null){
        sr.sprite =gm.InventoryImage;
    }
  }
}
if((sr.sprite==null || hold==true) && g2!=null){

g2.transform.position = mover.transform.position;
}
}
else{mover.transform.localScale=scaleOne;}
// The tool cursor takes index cursorI into cursors and is drawn 0.1 units in front of the item
// sprite.
if(cursorI>=0 && cursors.Length!=0){

crs.sprite =cursors[cursorI];
crs.color = Color.white;
cursorMove.transform.localScale=scaleOne;
cursorMove.transform.position=vpt+new Vector3(0f,orgn.y,-.1f);
}


mover.transform.position=vpt + new Vector3(0f,orgn.y,0f);
if(hold==true && g2!=null && mover!=null){
g2.transform.position = mover.transform.position;

}
}else{
vpt=GameObject.Find("Main Camera").GetComponent<Camera>().ScreenToWorldPoint(new Vector3(vn.x,vn.y,leng));
vpt= new Vector3(vpt.x,vpt.y,-7f);
mover.transform.position=vpt;
SpriteRenderer sr= mover.GetComponent<SpriteRenderer>();
if(sr!=null){
sr.maskInteraction=SpriteMaskInteraction.None;
}
}
}



// Releasing the left button returns the item unless capture is set or a row awaits its second
// click.
if(Input.GetMouseButtonUp(0) && capture==false && next==false){Reset();}
}
}
}
