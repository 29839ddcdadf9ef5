/*
 * Runs one drag-and-drop question: it loads a question's rows from a SQLite table, lets the user
 * drag question labels onto answer slots, and writes the chosen order back. OnCreate opens the
 * shared static connection and builds a table of rows, each a question label, a small spacer and
 * an answer slot. In normal mode GenerateQuestions wires OnTouch and OnDrag, and each drop copies
 * a label's text and row index into a slot. In review mode GenerateQuestions1 builds colour-graded
 * rows with no listeners. Close or Back saves each slot's index, grades the question, closes this
 * connection and reopens the caller's.
 */
using System; using System.IO; using System.Linq; using System.Text; using System.Collections; using System.Collections.Generic; using System.Threading.Tasks; using Mono.Data.Sqlite; using Android.App; using Android.Content; using Android.Database; using Android.OS; using Android.Runtime; using Android.Views; using Android.Webkit; using Android.Widget;

namespace CCNA
{

/// <summary>
/// Orientation and screen-size changes are handled in place, so the activity is not recreated on
/// rotation and the built rows and their tags survive.
/// </summary>
[Activity(Label = "Drag and Drop", MainLauncher = false, Icon = "@drawable/se",Theme="@android:style/Theme.Light",ConfigurationChanges= Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
public class DragNDropActivity2 : Activity, View.IOnTouchListener, View.IOnDragListener
{
string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments),"ccnaexamsim.sqlite");

/// <summary>
/// This is static and shared by every static query helper below. It is open only between OnCreate
/// and Close/Back.
/// </summary>
public static SqliteConnection connection;

int nightmode;

int fullscreen;

int qid;

int rev;

int glbexamType;

ScrollView scrollv;

/// <summary>
/// Set on each touch-down in OnTouch and not read anywhere in this class.
/// </summary>
float oldY;

float scale;

/// <summary>
/// Assigned in OnCreate, but the builders look up the same table again by id.
/// </summary>
public TableLayout Lmain1;

/// <summary>
/// Count of all rows for the question; it sets how many table rows are built.
/// </summary>
int NumQOptions;

/// <summary>
/// Count of rows whose Answer is not "NA", meaning real slots. Save, grade, Show and Reset all loop
/// 1..NumAOptions over views with ids i and i+10.
/// </summary>
int NumAOptions;

TextView txtQ; TextView txtA;

/// <summary>
/// pix is a text size in sp. bwidth and bheight are integer resources scaled by density into
/// pixels, e.g. 100 × 2.0 = 200 px.
/// </summary>
int pix; int bwidth; int bheight; int bwidth1; int bheight1;

protected override void OnCreate(Bundle bundle)
{

base.OnCreate(bundle);

// Set our view from the "main" layout resource
 SetContentView (Resource.Layout.DragNdrop01);

 // This opens before any query helper runs, because every helper uses the static connection.
 connection = new SqliteConnection("Data Source="+dbPath);
 connection.Open();

 // Records this activity and raises the flag that this activity holds the database while the
 // caller's connection is closed.
 MainActivity.openActivity = this;

 MainActivity.sqlDrag2 = true;

 // Each extra defaults to -1 when absent. -1 fails the "== 0" checks, so it means night mode,
 // fullscreen and not review.
 qid = Intent.GetIntExtra("qid1",-1);

 rev = Intent.GetIntExtra("rev",-1);

 nightmode = Intent.GetIntExtra("nightmode",-1);

 fullscreen = Intent.GetIntExtra("fullscreen",-1);

 glbexamType = Intent.GetIntExtra("glbexamType",-1);

 FindViewById<TextView>(Resource.Id.txtQid).Text = "Question ID: "+qid.ToString();
 Button btnClose=FindViewById<Button>(Resource.Id.cmdClose); btnClose.Click+=cmdClose_Click;
 Button btnReset = FindViewById<Button>(Resource.Id.cmdReset); btnReset.Click+=cmdReset_Click;
 Button btnShow = FindViewById<Button>(Resource.Id.cmdShow); btnShow.Click+=cmdShow_Click;
 pix = Resources.GetInteger(Resource.Integer.frag_answer_text_size);
 bwidth1 = Resources.GetInteger(Resource.Integer.Dragndrop1_width);
 scale = Resources.DisplayMetrics.Density;
 bwidth =(int)(bwidth1 * scale);
 bheight1 = Resources.GetInteger(Resource.Integer.Dragndrop1_height);
 bheight =(int)(bheight1 * scale);

 if(fullscreen == 0)
 {
 this.Window.ClearFlags(WindowManagerFlags.Fullscreen);
 }
 else
 {
 this.Window.AddFlags(WindowManagerFlags.Fullscreen);
 }

 scrollv = FindViewById<ScrollView>(Resource.Id.scrollView2);

 Lmain1=FindViewById<TableLayout>(Resource.Id.TMain1);

 if(nightmode == 0)
 {
 FindViewById<LinearLayout>(Resource.Id.lmain1).SetBackgroundColor(Android.Graphics.Color.White);
 FindViewById<TableLayout>(Resource.Id.TMain1).SetBackgroundColor(Android.Graphics.Color.White);
 scrollv.SetBackgroundColor(Android.Graphics.Color.White);
 FindViewById<TableLayout>(Resource.Id.TMain2).SetBackgroundColor(Android.Graphics.Color.White);
 FindViewById<LinearLayout>(Resource.Id.l2).SetBackgroundColor(Android.Graphics.Color.White);
 FindViewById<TableLayout>(Resource.Id.linearLayout3).SetBackgroundColor(Android.Graphics.Color.White);
 FindViewById<TextView>(Resource.Id.txtQid).SetTextColor(Android.Graphics.Color.Black);
 }
 else
 {
 FindViewById<LinearLayout>(Resource.Id.lmain1).SetBackgroundColor(Android.Graphics.Color.Black);
 FindViewById<ScrollView>(Resource.Id.scrollView2).SetBackgroundColor(Android.Graphics.Color.Black);
 FindViewById<LinearLayout>(Resource.Id.l2).SetBackgroundColor(Android.Graphics.Color.Black);
 FindViewById<TableLayout>(Resource.Id.linearLayout3).SetBackgroundColor(Android.Graphics.Color.Black);
 FindViewById<TableLayout>(Resource.Id.TMain1).SetBackgroundColor(Android.Graphics.Color.Black);
 FindViewById<TableLayout>(Resource.Id.TMain2).SetBackgroundColor(Android.Graphics.Color.Black);
 FindViewById<TextView>(Resource.Id.txtQid).SetTextColor(Android.Graphics.Color.White);
 }

 // Exam types 1 and 2 hide the answer-revealing Show button.
 if((glbexamType == 1)||(glbexamType == 2))
 {
 btnShow.Enabled = false;
 }

 NumQOptions=GetNumOfQOptions(qid);
 NumAOptions=GetNumOfAOptions(qid);

 if(rev == 1)
 {
 btnShow.Enabled = false;
 btnReset.Enabled = false;
 btnClose.Text = "Close";
 TextView txtNote = FindViewById<TextView>(Resource.Id.txtNote);
 txtNote.Text="Answers in Correct order are displayed on right.";
 txtNote.Visibility = ViewStates.Visible;
 // Review mode builds graded rows with no drag listeners, so nothing can be changed. The note text
 // is coloured after the rows are built.
 GenerateQuestions1(qid,NumQOptions,NumAOptions);
 if(nightmode == 0)
 {
 txtNote.SetTextColor(Android.Graphics.Color.Black);
 }
 else
 {
 txtNote.SetTextColor(Android.Graphics.Color.White);
 }
 }
 else
 {
 GenerateQuestions(qid,NumQOptions,NumAOptions);
 }
}

/// <summary>
/// Does the same steps as cmdClose_Click, so the back key also saves and grades the question.
/// </summary>
public override void OnBackPressed ()
{

for(int i = 1; i<= NumAOptions; i++ )
{
 // Answer slots have ids 11, 12, … (row index + 10). The slot's Tag holds the dropped label's row
 // index, or null if nothing was dropped since the screen was built or reset.
 TextView txt1 = FindViewById<TextView>(i+10);

 if(txt1.Tag!=null)
 {
 int sel = Int32.Parse(txt1.Tag.ToString());
 // Example: the label of row 3 is dropped onto the slot of row 1, so slot 11 has Tag 3 and this
 // writes AnsSel = 3 for AnsInd = 1.
 updateDragNDropAnsSel(qid,i,sel);
 }
}

if(rev != 1)
{
// This runs after the saves because updateIncorrect reads AnsSel back from the database.
updateIncorrect(qid);
}

// This connection is closed before the caller's connection reopens. Review mode returns to
// ExamReviewQues, otherwise to MainActivity.
connection.Close();

MainActivity.sqlDrag2 = false;

if(rev == 1)
{
ExamReviewQues.connection.Open();
}
else
{
MainActivity.connection.Open();
MainActivity.sqlmain = true;
}

Finish();

}

/// <summary>
/// Builds the read-only review screen. TMain1 shows the user's saved picks, and TMain2 shows the
/// correct answer for each row in light gray.
/// </summary>
private void GenerateQuestions1(int qid, int qoptions, int aoptions)
{
TableLayout tblMain1=FindViewById<TableLayout>(Resource.Id.TMain1);

for(int i = 1; i<= qoptions ; i++)
{
TableRow tableRow = new TableRow(this);

txtQ= new TextView(this);
txtA = new TextView(this);
TextView txt = new TextView(this);

string ques = GetDragQues(qid,i);
string ans = GetDragAns(qid,i);
// AnsSel 0 means the slot was left empty (Reset writes 0). Any other value is the AnsInd of the
// label dropped there.
int ind1 = GetDragAnsSel1(qid,i);
txt.SetWidth(40);
txt.SetHeight(40);
txtQ.Text = ques;
txtQ.SetPadding(5,5,5,5);
txtQ.SetWidth(bwidth);
txtQ.SetHeight(bheight);
txtQ.Tag = i;
txtQ.Id = i;
txtQ.SetTextSize ( Android.Util.ComplexUnitType.Sp,pix);
if(nightmode == 0)
{
txtQ.SetBackgroundColor(Android.Graphics.Color.Gray);
}
else
{
txtQ.SetBackgroundColor(Android.Graphics.Color.White);
}

if(ans != "NA")
{
// An empty slot is shown red with no text.
if(ind1 == 0)
{
 txtA.Text = "";
 txtA.SetPadding(5,5,5,5);
 txtA.Id = i+10;
 txtA.SetWidth(bwidth);
 txtA.SetHeight(bheight);
 txtA.SetTextSize ( Android.Util.ComplexUnitType.Sp,pix);
 txtA.SetBackgroundColor(Android.Graphics.Color.Red);
 
 tableRow.SetPadding(5,5,5,5);
 tableRow.AddView(txtQ,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tableRow.AddView(txt,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tableRow.AddView(txtA,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tblMain1.AddView(tableRow);
}
else
{
int ind2 = GetDragAnsSel1(qid,i);
string selectedQues = GetDragQues(qid,ind2);
string correctAns = GetCorrectDragAns(qid,i);
 // A pick is right when the Question text of the chosen row equals this row's Answer after
 // trimming. Right shows green, otherwise red.
 if(selectedQues.Trim()==correctAns.Trim())
 {
 txtA.Text = selectedQues;
 txtA.SetPadding(5,5,5,5);
 txtA.Id = i+10;
 txtA.SetWidth(bwidth);
 txtA.SetHeight(bheight);
 txtA.SetTextSize ( Android.Util.ComplexUnitType.Sp,pix);
 txtA.SetBackgroundColor(Android.Graphics.Color.Green);
 
 tableRow.SetPadding(5,5,5,5);
 tableRow.AddView(txtQ,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tableRow.AddView(txt,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tableRow.AddView(txtA,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tblMain1.AddView(tableRow);
}
else
{
 txtA.Text = selectedQues;
 txtA.SetPadding(5,5,5,5);
 txtA.Id = i+10;
 txtA.SetWidth(bwidth);
 txtA.SetHeight(bheight);
 txtA.SetTextSize ( Android.Util.ComplexUnitType.Sp,pix);
 txtA.SetBackgroundColor(Android.Graphics.Color.Red);
 
 tableRow.SetPadding(5,5,5,5);
 tableRow.AddView(txtQ,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tableRow.AddView(txt,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tableRow.AddView(txtA,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tblMain1.AddView(tableRow);
}
}
}
else
{
// "NA" rows get a blank cell with no id in place of a slot, so nothing can be saved for them.
TextView txtB = new TextView(this);
txtB.SetWidth(bwidth);
txtB.SetHeight(bheight);
tableRow.SetPadding(5,5,5,5);
tableRow.AddView(txtQ,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tableRow.AddView(txt,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tableRow.AddView(txtB,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tblMain1.AddView(tableRow);
}
}

// The second table repeats the question labels beside each row's correct Answer text.
TableLayout tblMain2=FindViewById<TableLayout>(Resource.Id.TMain2);
for(int i = 1; i<= qoptions ; i++)
{

TableRow tableRow = new TableRow(this);

txtQ= new TextView(this);
txtA= new TextView(this);
TextView txt=new TextView(this);
string ques = GetDragQues(qid,i);
string ans = GetDragAns(qid,i);
int ind1 = GetDragAnsSel1(qid,i);
txt.SetWidth(40);
txt.SetHeight(40);

txtQ.Text = ques;
txtQ.SetPadding(5,5,5,5); 
txtQ.SetWidth(bwidth);
txtQ.SetHeight(bheight);
txtQ.Tag = i;
txtQ.Id = i;
txtQ.SetTextSize ( Android.Util.ComplexUnitType.Sp,pix);
if(nightmode == 0)
{
txtQ.SetBackgroundColor(Android.Graphics.Color.Gray);
}
else
{
txtQ.SetBackgroundColor(Android.Graphics.Color.White);
}

if(ans != "NA")
{
string correctAns = GetCorrectDragAns(qid,i);
txtA.Text = correctAns;
txtA.SetPadding(5,5,5,5);
txtA.Id = i+10;
txtA.SetWidth(bwidth);
txtA.SetHeight(bheight);
txtA.SetTextSize ( Android.Util.ComplexUnitType.Sp,pix);
txtA.SetBackgroundColor(Android.Graphics.Color.LightGray);

tableRow.SetPadding(5,5,5,5);
tableRow.AddView(txtQ,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tableRow.AddView(txt,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tableRow.AddView(txtA,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tblMain2.AddView(tableRow);
}
else
{
TextView txtB = new TextView(this);
txtB.SetWidth(bwidth);
txtB.SetHeight(bheight);
tableRow.SetPadding(5,5,5,5);
tableRow.AddView(txtQ,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tableRow.AddView(txt,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tableRow.AddView(txtB,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tblMain2.AddView(tableRow);
}

}  

}

/// <summary>
/// Builds the interactive screen. Each label gets Tag and Id equal to its row index and a touch
/// listener to start a drag. Each real slot gets id i+10 and a drag listener, and is pre-filled
/// from any AnsSel already saved.
/// </summary>
private void GenerateQuestions(int qid, int qoptions, int aoptions)
{

TableLayout tblMain1=FindViewById<TableLayout>(Resource.Id.TMain1);
for(int i = 1; i<= qoptions ; i++)
{

TableRow tableRow = new TableRow(this);

txtQ= new TextView(this);
txtA = new TextView(this);
TextView txt = new TextView(this);

string ques = GetDragQues(qid,i);
string ans = GetDragAns(qid,i);
int ind1 = GetDragAnsSel1(qid,i);
txt.SetWidth(40);
txt.SetHeight(40);
txtQ.Text = ques;
txtQ.SetPadding(5,5,5,5); 
txtQ.SetWidth(bwidth);
txtQ.SetHeight(bheight);
// This Tag is what a drop copies into a slot and what Close later parses and saves.
txtQ.Tag = i;
txtQ.Id = i;
txtQ.SetTextSize ( Android.Util.ComplexUnitType.Sp,pix);
if(nightmode == 0)
{
txtQ.SetBackgroundColor(Android.Graphics.Color.Gray);
}
else
{
txtQ.SetBackgroundColor(Android.Graphics.Color.White);
}
txtQ.SetOnTouchListener(this);

if(ans != "NA")
{
if(ind1 == 0)
{
 txtA.Text = "";
 txtA.SetPadding(5,5,5,5);
 txtA.Id = i+10;
 txtA.SetWidth(bwidth);
 txtA.SetHeight(bheight);
 txtA.SetTextSize ( Android.Util.ComplexUnitType.Sp,pix);
 txtA.SetBackgroundColor(Android.Graphics.Color.LightGray);
 txtA.SetOnDragListener(this);
 
 tableRow.SetPadding(5,5,5,5);
 tableRow.AddView(txtQ,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tableRow.AddView(txt,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tableRow.AddView(txtA,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tblMain1.AddView(tableRow);
}
else
{
 // A saved pick is shown as the chosen row's Question text in light blue. The slot's Tag is not
 // restored here, so Close saves it again only if something new is dropped on it.
 string selectedQues = GetDragQues(qid,ind1);
 txtA.Text = selectedQues;
 txtA.SetPadding(5,5,5,5);
 txtA.Id = i+10;
 txtA.SetWidth(bwidth);
 txtA.SetHeight(bheight);
 txtA.SetTextSize ( Android.Util.ComplexUnitType.Sp,pix);
 txtA.SetBackgroundColor( Android.Graphics.Color.LightBlue);
 txtA.SetOnDragListener(this);
 
 tableRow.SetPadding(5,5,5,5);
 tableRow.AddView(txtQ,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tableRow.AddView(txt,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tableRow.AddView(txtA,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
 tblMain1.AddView(tableRow);
}
}
else
{
TextView txtB = new TextView(this);
txtB.SetWidth(bwidth);
txtB.SetHeight(bheight);
tableRow.SetPadding(5,5,5,5);
tableRow.AddView(txtQ,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tableRow.AddView(txt,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tableRow.AddView(txtB,new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.WrapContent));
tblMain1.AddView(tableRow);
}

}
}

/// <summary>
/// On touch-down the touched label itself is passed as the drag's local state. OnDrag reads its
/// text and tag from there, so the ClipData is left empty. Returning true takes every touch event.
/// </summary>
public bool OnTouch(View v, MotionEvent e)
{

if(e.Action == MotionEventActions.Down)
{
ClipData dragData = ClipData.NewPlainText("","");
View.DragShadowBuilder shadow = new  View.DragShadowBuilder(v);
v.StartDrag(dragData,shadow,v,0);
oldY = e.RawY;
}
return true;
}

/// <summary>
/// Each slot with this listener receives the drag events. Returning true for all of them keeps the
/// slot getting events through the drop.
/// </summary>
public bool OnDrag(View v, DragEvent e)
{
if(e.Action == DragAction.Drop)
{
// The local state is always the label view passed to StartDrag in OnTouch.
TextView dragged = (TextView)e.LocalState;
TextView txt1 = (TextView) v;
txt1 .Text = dragged.Text;
txt1.SetBackgroundColor(Android.Graphics.Color.LightBlue);
// The slot now carries the label's row index, turning light blue to show it is filled.
txt1.Tag = dragged.Tag;
}
else if(e.Action == DragAction.Location)
{

// Auto-scrolls while dragging. With GetY 30, mYPos is 20, which is under 50, so the view scrolls
// up 30 px. The bottom check scrolls down 30 px when mYPos is within 50 of the scroll view's
// height.
int mYPos = (int) Math.Round(e.GetY())-10;
int scrollArea = 50;

if (mYPos < scrollArea) {
scrollv.ScrollBy(0, -30);
}
if (mYPos + scrollArea > scrollv.Height) {
scrollv.ScrollBy(0, 30);
}

}
// Runs on every drag event this listener gets, not only drops, so the Attempted flag is set once
// any drag reaches a slot.
UpdateAttempted(qid);
return true; 

}

public static void UpdateAttempted(int qid)
{
using(SqliteCommand command2 = connection.CreateCommand())
{
command2.CommandText = "UPDATE QuestIds SET Attempted='1' WHERE QId=@qid";
command2.Parameters.Add(new SqliteParameter("@qid",qid));
command2.ExecuteNonQuery();
}
}

/// <summary>
/// Fills each slot with row i's correct Answer text. It finds the row whose Question equals that
/// text and puts its AnsInd in the Tag, so a later Close saves a fully correct set.
/// </summary>
void cmdShow_Click(object sender, EventArgs e)
{

for(int i = 1; i<= NumAOptions;i++)
{
string correctAns = GetCorrectDragAns(qid,i);
int ind = GetCorrectDragAns2(qid,correctAns);
TextView txtA1 = FindViewById<TextView>(i+10);
txtA1.Text=correctAns;
txtA1.SetTextSize ( Android.Util.ComplexUnitType.Sp,pix);
txtA1.SetBackgroundColor(Android.Graphics.Color.LightBlue);
txtA1.Tag = ind;
txtA1.SetOnDragListener(this);
}
}

/// <summary>
/// Puts back each label's own text and empties every slot, clearing its Tag so Close saves nothing
/// for it. It then sets Attempted to 0 and all AnsSel values to 0 in the database.
/// </summary>
void cmdReset_Click(object sender, EventArgs e)
{

for(int i = 1; i<= NumAOptions; i++)
{
string ques = GetDragQues(qid,i);
string ans = GetDragAns(qid,i);
TextView txtQ1 = FindViewById<TextView>(i);
TextView txtA1 = FindViewById<TextView>(i+10);
txtQ1.Text = ques;
txtA1.Text="";
txtA1.SetTextSize ( Android.Util.ComplexUnitType.Sp,pix);
txtA1.SetBackgroundColor(Android.Graphics.Color.LightGray);
txtA1.Tag = null;
txtA1.SetOnDragListener(this);
}

ResetAttempted(qid);

ResetAnsSelDragnDrop(qid);
}

/// <summary>
/// Same path as OnBackPressed: save the slot tags, grade the question unless in review, hand the
/// database back to the caller, finish.
/// </summary>
void cmdClose_Click(object sender, EventArgs e)
{

for(int i = 1; i<= NumAOptions ; i++)
{
TextView txt1 = FindViewById<TextView>(i+10);

if(txt1.Tag != null)
{
int sel = Int32.Parse(txt1.Tag.ToString());
updateDragNDropAnsSel(qid,i,sel);
}
}

if(rev != 1)
{
updateIncorrect(qid);
}

connection.Close();

MainActivity.sqlDrag2 = false;

if(rev == 1)
{
ExamReviewQues.connection.Open();
}
else
{
MainActivity.connection.Open();
MainActivity.sqlmain = true;
}

Finish();

}

/// <summary>
/// Grades from the database, not the views. Slot i is right when the Question at its saved AnsSel,
/// trimmed, equals the Answer at AnsInd i. Only when all NumAOptions slots match is Incorrect set
/// to 0, e.g. 3 of 4 right sets 1.
/// </summary>
public void updateIncorrect(int qid)
{
int correct =0;

for(int i =1; i<= NumAOptions ; i++ )
{
int ind = GetDragAnsSel1(qid,i);
string selectedQues = GetDragQues(qid,ind);
string correctAns = GetCorrectDragAns(qid,i);

if(selectedQues.Trim() == correctAns.Trim())
{
correct = correct + 1;
}
}


if(correct == NumAOptions)
{
RemoveInCorrectFlag(qid);
}
else
{
SetIncorrectFlag(qid);
}

}


/// <summary>
/// Writes Incorrect = 0 for the question. Uses the static connection, so it must run while this
/// activity holds it open.
/// </summary>
public static void RemoveInCorrectFlag(int qid)
{
using(SqliteCommand command2 =connection.CreateCommand())
{
command2.CommandText = "UPDATE QuestIds SET Incorrect=@setvalue WHERE QId=@qid";
command2.Parameters.Add(new SqliteParameter("@setvalue","0"));
command2.Parameters.Add(new SqliteParameter("@qid",qid));
command2.ExecuteNonQuery();
}
}


/// <summary>
/// Writes Incorrect = 1 for the question.
/// </summary>
public static void SetIncorrectFlag(int qid)
{
using(SqliteCommand command2 =connection.CreateCommand())
{
command2.CommandText = "UPDATE QuestIds SET Incorrect=@setvalue WHERE QId=@qid";
command2.Parameters.Add(new SqliteParameter("@setvalue","1"));
command2.Parameters.Add(new SqliteParameter("@qid",qid));
command2.ExecuteNonQuery();
}
}

/// <summary>
/// Returns the saved AnsSel for row i, where 0 means no pick. Only the first row read is used.
/// </summary>
public static int GetDragAnsSel1(int qid,int i)
{ int sel = 0;
using(SqliteCommand selectCommand = connection.CreateCommand())
{
selectCommand.CommandText = "SELECT AnsSel FROM DragNDrop1 WHERE QId=@qid AND AnsInd=@i";
selectCommand.Parameters.Add(new SqliteParameter("@qid",qid));
selectCommand.Parameters.Add(new SqliteParameter("@i",i));
using(SqliteDataReader reader = selectCommand.ExecuteReader())
{
reader.Read();
sel = Int32.Parse(reader["AnsSel"].ToString()); 
}
}
return sel;
}


/// <summary>
/// Maps a text back to the AnsInd of the row whose Question equals it exactly. Show uses it to turn
/// a correct answer into the index a drop would have stored.
/// </summary>
public static int GetCorrectDragAns2(int qid,string question)
{ int sel=0; 
using(SqliteCommand selectCommand = connection.CreateCommand())
{
selectCommand.CommandText = "SELECT AnsInd FROM DragNDrop1 WHERE QId=@qid AND Question=@i";
selectCommand.Parameters.Add(new SqliteParameter("@qid",qid));
selectCommand.Parameters.Add(new SqliteParameter("@i",question));
using(SqliteDataReader reader = selectCommand.ExecuteReader())
{
reader.Read();
sel=Int32.Parse(reader["AnsInd"].ToString()); 
}
}
return sel;
}

/// <summary>
/// Stores the picked row index for slot i of the question.
/// </summary>
public static void updateDragNDropAnsSel(int qid, int i, int SelAns)
{
using(SqliteCommand command2 = connection.CreateCommand())
{
command2.CommandText = "UPDATE DragNDrop1 SET AnsSel=@sel WHERE AnsInd=@i AND Qid=@qid";
command2.Parameters.Add(new SqliteParameter("@sel",SelAns));
command2.Parameters.Add(new SqliteParameter("@i",i));
command2.Parameters.Add(new SqliteParameter("@qid",qid));
command2.ExecuteNonQuery();
}
}

public static void ResetAttempted(int qid)
{
using(SqliteCommand command2 = connection.CreateCommand())
{
command2.CommandText = "UPDATE QuestIds SET Attempted='0' WHERE QId=@qid";
command2.Parameters.Add(new SqliteParameter("@qid",qid));
command2.ExecuteNonQuery();
}
}

/// <summary>
/// Clears every pick for the question at once by writing AnsSel 0 on all its rows.
/// </summary>
public static void ResetAnsSelDragnDrop(int qid)
{
int sel=0;
using(SqliteCommand command2 = connection.CreateCommand())
{
command2.CommandText = "UPDATE DragNDrop1 SET AnsSel=@sel WHERE Qid=@qid";
command2.Parameters.Add(new SqliteParameter("@sel",sel));
command2.Parameters.Add(new SqliteParameter("@qid",qid));
command2.ExecuteNonQuery();
}
}

/// <summary>
/// Reads the Answer column for one row, the text a correct pick's Question must match.
/// </summary>
public static string GetCorrectDragAns(int qid, int sr)
{ string answer="";
using(SqliteCommand selectCommand = connection.CreateCommand())
{
selectCommand.CommandText = "SELECT Answer FROM DragNDrop1 WHERE AnsInd=@i AND Qid=@qid";
selectCommand.Parameters.Add(new SqliteParameter("@qid",qid));
selectCommand.Parameters.Add(new SqliteParameter("@i",sr));
using(SqliteDataReader reader = selectCommand.ExecuteReader())
{
reader.Read();
answer=reader["Answer"].ToString(); 
}
}
return answer;
}

/// <summary>
/// Reads one row's Question column, the text shown on its draggable label.
/// </summary>
public static string GetDragQues(int qid, int sr)
{ string question="";
using(SqliteCommand selectCommand = connection.CreateCommand())
{
selectCommand.CommandText = "SELECT Question FROM DragNDrop1 WHERE AnsInd=@i AND Qid=@qid";
selectCommand.Parameters.Add(new SqliteParameter("@qid",qid));
selectCommand.Parameters.Add(new SqliteParameter("@i",sr));
using(SqliteDataReader reader = selectCommand.ExecuteReader())
{
reader.Read();
question=reader["Question"].ToString(); 
}
}
return question;
}


/// <summary>
/// Same query as GetCorrectDragAns. Callers compare its result with "NA" to tell slot rows from
/// blank rows.
/// </summary>
public static string GetDragAns(int qid, int sr)
{ string answer="";
using(SqliteCommand selectCommand = connection.CreateCommand())
{
selectCommand.CommandText = "SELECT Answer FROM DragNDrop1 WHERE AnsInd=@i AND Qid=@qid";
selectCommand.Parameters.Add(new SqliteParameter("@qid",qid));
selectCommand.Parameters.Add(new SqliteParameter("@i",sr));
using(SqliteDataReader reader = selectCommand.ExecuteReader())
{
reader.Read();
answer=reader["Answer"].ToString(); 
}
}
return answer;
}

/// <summary>
/// Counts every row for the question, including "NA" rows.
/// </summary>
public static int GetNumOfQOptions(int qid)
{
int sr = 1; int rows = 0;
using(SqliteCommand command1 = connection.CreateCommand())
{
command1.CommandText = "SELECT COUNT(*) FROM DragNDrop1 WHERE Qid=@qid";
command1.Parameters.Add(new SqliteParameter("@qid",qid));
command1.Parameters.Add(new SqliteParameter("@i",sr));
rows=Convert.ToInt32(command1.ExecuteScalar());
}
return rows;

}


/// <summary>
/// Counts only rows whose Answer is not "NA", which is the number of slots saved, graded, shown and
/// reset.
/// </summary>
public static int GetNumOfAOptions(int qid)
{
string na = "NA"; int rows = 0;
using(SqliteCommand command1 = connection.CreateCommand())
{
command1.CommandText = "SELECT COUNT(*) FROM DragNDrop1 WHERE Qid=@qid AND Answer !=@i";
command1.Parameters.Add(new SqliteParameter("@qid",qid));
command1.Parameters.Add(new SqliteParameter("@i",na));
rows=Convert.ToInt32(command1.ExecuteScalar());
}
return rows;

}

}

}
