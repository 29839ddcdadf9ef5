#pragma warning disable 1591

[assembly: global::Android.RuntimeVersion("5.0.4002")]
namespace CCNA
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
		}
		
		public partial class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Drawable
		{
			
			public const int banner2 = 2130771968;
			
			public const int dragtypeqid232 = 2130771969;
			
			public const int fullscreen = 2130771970;
			
			public const int ic_overflow = 2130771971;
			
			public const int normalscreen = 2130771972;
			
			public const int se = 2130771973;
			
			public const int sefull = 2130771974;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			public const int about = 2130837558;
			
			public const int ansFeedback = 2130837716;
			
			public const int btnAnswer = 2130837717;
			
			public const int btnClose = 2130837718;
			
			public const int btnCloseExhibit = 2130837719;
			
			public const int btnCloseFlashCard = 2130837720;
			
			public const int btnReset = 2130837721;
			
			public const int butCancel = 2130837559;
			
			public const int butClose = 2130837560;
			
			public const int butDel = 2130837561;
			
			public const int butExhibit = 2130837562;
			
			public const int butExit = 2130837563;
			
			public const int ButExplain = 2130837504;
			
			public const int ButFlash = 2130837505;
			
			public const int butNever = 2130837564;
			
			public const int butSave = 2130837565;
			
			public const int butSend = 2130837566;
			
			public const int butSub = 2130837567;
			
			public const int button1 = 2130837722;
			
			public const int CanName = 2130837506;
			
			public const int canName = 2130837568;
			
			public const int CatName = 2130837507;
			
			public const int CatScore = 2130837508;
			
			public const int checkBox1 = 2130837569;
			
			public const int chkReview = 2130837570;
			
			public const int chkRQuestion = 2130837723;
			
			public const int Close = 2130837509;
			
			public const int cmdCkNotes = 2130837724;
			
			public const int cmdClose = 2130837725;
			
			public const int cmdclose = 2130837742;
			
			public const int cmdClose2 = 2130837726;
			
			public const int cmdConf = 2130837571;
			
			public const int cmdEnd = 2130837727;
			
			public const int cmdExhibit = 2130837728;
			
			public const int cmdExitM = 2130837729;
			
			public const int cmdExplain = 2130837730;
			
			public const int cmdFullScreen = 2130837572;
			
			public const int cmdLoginExit = 2130837731;
			
			public const int cmdLoginSubmit = 2130837732;
			
			public const int cmdNext = 2130837733;
			
			public const int cmdPrev = 2130837734;
			
			public const int cmdReset = 2130837735;
			
			public const int cmdReviewQues = 2130837736;
			
			public const int cmdSave = 2130837737;
			
			public const int cmdShow = 2130837738;
			
			public const int cmdShowAns = 2130837739;
			
			public const int cmd_cancel = 2130837740;
			
			public const int cmd_send = 2130837741;
			
			public const int contact = 2130837573;
			
			public const int corrAns = 2130837743;
			
			public const int ctlExListBox = 2130837574;
			
			public const int Date = 2130837510;
			
			public const int disclaimer = 2130837575;
			
			public const int ediEndQ = 2130837744;
			
			public const int emailBody = 2130837576;
			
			public const int EndExam = 2130837511;
			
			public const int ExamName = 2130837516;
			
			public const int ExCode = 2130837512;
			
			public const int ExDate = 2130837513;
			
			public const int ExhibitTable = 2130837517;
			
			public const int exit = 2130837577;
			
			public const int ExName = 2130837514;
			
			public const int explstFAQ = 2130837745;
			
			public const int ExTime = 2130837515;
			
			public const int faq = 2130837746;
			
			public const int feedback = 2130837747;
			
			public const int footer = 2130837578;
			
			public const int frame1 = 2130837579;
			
			public const int frame2 = 2130837580;
			
			public const int grpExam = 2130837748;
			
			public const int grpExamMode = 2130837581;
			
			public const int grpLearning = 2130837749;
			
			public const int grpSelectExam = 2130837582;
			
			public const int heading1 = 2130837583;
			
			public const int help = 2130837584;
			
			public const int imageButton1 = 2130837585;
			
			public const int imageHelp = 2130837586;
			
			public const int imageHelp1 = 2130837587;
			
			public const int imageView = 2130837750;
			
			public const int imageView1 = 2130837588;
			
			public const int imageView2 = 2130837589;
			
			public const int imgzoom = 2130837751;
			
			public const int imgzoom2 = 2130837752;
			
			public const int l2 = 2130837753;
			
			public const int label1 = 2130837754;
			
			public const int later = 2130837590;
			
			public const int Lay1 = 2130837518;
			
			public const int Layout1 = 2130837519;
			
			public const int layoutAns = 2130837591;
			
			public const int layoutmain = 2130837593;
			
			public const int layoutQues = 2130837592;
			
			public const int linearLayout1 = 2130837594;
			
			public const int linearLayout3 = 2130837755;
			
			public const int ListClose = 2130837520;
			
			public const int listQues = 2130837595;
			
			public const int listRes = 2130837596;
			
			public const int listView = 2130837756;
			
			public const int listView1 = 2130837597;
			
			public const int llquesOptions = 2130837758;
			
			public const int llquestionOptions = 2130837760;
			
			public const int llquesType = 2130837759;
			
			public const int llWeb = 2130837757;
			
			public const int lmain1 = 2130837761;
			
			public const int Lmain2 = 2130837521;
			
			public const int LogoImage = 2130837522;
			
			public const int LyoutAns = 2130837523;
			
			public const int main = 2130837598;
			
			public const int MaxScr = 2130837524;
			
			public const int neverask = 2130837762;
			
			public const int Next = 2130837525;
			
			public const int Notes = 2130837526;
			
			public const int PassScr = 2130837527;
			
			public const int Percentage = 2130837528;
			
			public const int Prev = 2130837529;
			
			public const int QStatus = 2130837530;
			
			public const int question = 2130837763;
			
			public const int QuestionNumber = 2130837531;
			
			public const int radioExam = 2130837599;
			
			public const int radioGroup1 = 2130837600;
			
			public const int radioLearn = 2130837601;
			
			public const int radioReports = 2130837602;
			
			public const int rate = 2130837603;
			
			public const int ratenow = 2130837764;
			
			public const int rdoExam = 2130837765;
			
			public const int rdoLearn = 2130837766;
			
			public const int rdoResults = 2130837767;
			
			public const int Reset = 2130837532;
			
			public const int Result = 2130837533;
			
			public const int Review = 2130837534;
			
			public const int ReviewQues = 2130837535;
			
			public const int rootLayout = 2130837604;
			
			public const int rowdate = 2130837605;
			
			public const int rowname = 2130837606;
			
			public const int RowQues = 2130837536;
			
			public const int rowtime = 2130837607;
			
			public const int Save = 2130837537;
			
			public const int ScrObt = 2130837538;
			
			public const int scroll1 = 2130837608;
			
			public const int scroll2 = 2130837609;
			
			public const int scrollView = 2130837768;
			
			public const int scrollView1 = 2130837769;
			
			public const int scrollView2 = 2130837770;
			
			public const int selQues = 2130837771;
			
			public const int serialno = 2130837610;
			
			public const int Show = 2130837539;
			
			public const int ShowAns = 2130837540;
			
			public const int spinner1 = 2130837611;
			
			public const int splash = 2130837772;
			
			public const int SplitLine_hor1 = 2130837541;
			
			public const int StartNumber = 2130837542;
			
			public const int status = 2130837612;
			
			public const int subject = 2130837613;
			
			public const int submit = 2130837614;
			
			public const int switch1 = 2130837615;
			
			public const int switchExamRev = 2130837773;
			
			public const int table1 = 2130837616;
			
			public const int table2 = 2130837617;
			
			public const int table3 = 2130837618;
			
			public const int table4 = 2130837619;
			
			public const int table5 = 2130837620;
			
			public const int tableAnsFeedback = 2130837774;
			
			public const int tableButton = 2130837621;
			
			public const int tableButton1 = 2130837622;
			
			public const int tableButton2 = 2130837623;
			
			public const int tableButtons = 2130837624;
			
			public const int tableDetails = 2130837625;
			
			public const int tablelayout0 = 2130837780;
			
			public const int tablelayout01 = 2130837781;
			
			public const int tableLayout1 = 2130837626;
			
			public const int tablelayout1 = 2130837782;
			
			public const int tablelayout1flashcard = 2130837783;
			
			public const int tableLayout2 = 2130837627;
			
			public const int tableLayout22 = 2130837775;
			
			public const int tableLayout23 = 2130837776;
			
			public const int tableLayout25 = 2130837777;
			
			public const int tableLayout33 = 2130837778;
			
			public const int tableLayout333 = 2130837779;
			
			public const int TableLayoutAns = 2130837708;
			
			public const int tableLayoutButtonBk = 2130837628;
			
			public const int tableLayoutExam = 2130837629;
			
			public const int tableLayoutImage = 2130837630;
			
			public const int tableLayoutMain = 2130837631;
			
			public const int tableLayoutQues = 2130837632;
			
			public const int tableOptions = 2130837633;
			
			public const int tableQues = 2130837634;
			
			public const int tableQues1 = 2130837635;
			
			public const int tableRow1 = 2130837636;
			
			public const int tableRow10 = 2130837637;
			
			public const int tableRow15 = 2130837638;
			
			public const int tableRow16 = 2130837639;
			
			public const int tableRow17 = 2130837640;
			
			public const int tableRow18 = 2130837641;
			
			public const int tableRow19 = 2130837642;
			
			public const int tableRow2 = 2130837643;
			
			public const int tableRow20 = 2130837644;
			
			public const int tableRow21 = 2130837645;
			
			public const int tableRow22 = 2130837646;
			
			public const int tableRow23 = 2130837647;
			
			public const int tableRow24 = 2130837648;
			
			public const int tableRow25 = 2130837649;
			
			public const int tableRow3 = 2130837650;
			
			public const int tableRow30 = 2130837651;
			
			public const int tableRow31 = 2130837652;
			
			public const int tableRow36 = 2130837653;
			
			public const int tableRow37 = 2130837654;
			
			public const int tableRow4 = 2130837655;
			
			public const int tableRow5 = 2130837656;
			
			public const int tableRow6 = 2130837657;
			
			public const int tableRow9 = 2130837658;
			
			public const int tableRowbut1 = 2130837659;
			
			public const int tableSelExam = 2130837660;
			
			public const int TblLayoutlower = 2130837709;
			
			public const int TblMain1 = 2130837710;
			
			public const int TblMain2 = 2130837711;
			
			public const int TextAttemp = 2130837712;
			
			public const int textExName = 2130837661;
			
			public const int textExNum = 2130837662;
			
			public const int textInfo = 2130837663;
			
			public const int textQid = 2130837664;
			
			public const int TextQID = 2130837713;
			
			public const int TextQues = 2130837714;
			
			public const int textSel1 = 2130837665;
			
			public const int textSel2 = 2130837666;
			
			public const int TextSerNo = 2130837715;
			
			public const int textSrno = 2130837667;
			
			public const int textTime = 2130837668;
			
			public const int textTot = 2130837669;
			
			public const int textView1 = 2130837670;
			
			public const int textView13 = 2130837671;
			
			public const int textView16 = 2130837672;
			
			public const int textView2 = 2130837673;
			
			public const int textView29 = 2130837674;
			
			public const int textView3 = 2130837675;
			
			public const int textView4 = 2130837676;
			
			public const int textView5 = 2130837677;
			
			public const int textView6 = 2130837678;
			
			public const int textView7 = 2130837679;
			
			public const int textView8 = 2130837680;
			
			public const int textView9 = 2130837681;
			
			public const int textViewCanName = 2130837784;
			
			public const int textViewExDate = 2130837787;
			
			public const int textViewEXName = 2130837785;
			
			public const int textViewEXNum = 2130837786;
			
			public const int textViewExTime = 2130837788;
			
			public const int textViewMaxScore = 2130837789;
			
			public const int textViewPassScore = 2130837790;
			
			public const int textViewRes = 2130837791;
			
			public const int textViewScoreVal = 2130837792;
			
			public const int Time = 2130837543;
			
			public const int TMain1 = 2130837706;
			
			public const int TMain2 = 2130837707;
			
			public const int toEmail = 2130837682;
			
			public const int tvQuesid = 2130837793;
			
			public const int txt1 = 2130837683;
			
			public const int txt2 = 2130837684;
			
			public const int txtAttemp = 2130837685;
			
			public const int TxtAttempt = 2130837544;
			
			public const int txtCanName = 2130837687;
			
			public const int txtCategory = 2130837688;
			
			public const int txtCName = 2130837686;
			
			public const int txtDate = 2130837689;
			
			public const int txtEName = 2130837794;
			
			public const int txtExamTime = 2130837795;
			
			public const int TxtExCode = 2130837545;
			
			public const int txtExDetails = 2130837690;
			
			public const int TxtExName = 2130837546;
			
			public const int txtfeedback = 2130837701;
			
			public const int txthead1 = 2130837702;
			
			public const int txtInfo = 2130837691;
			
			public const int txtinfo = 2130837703;
			
			public const int TxtInfo = 2130837547;
			
			public const int txtLarge = 2130837692;
			
			public const int TxtmaxScr = 2130837557;
			
			public const int txtname = 2130837807;
			
			public const int txtNightMode = 2130837693;
			
			public const int txtNote = 2130837796;
			
			public const int txtNotes = 2130837694;
			
			public const int TxtPassScr = 2130837548;
			
			public const int TxtQid = 2130837549;
			
			public const int txtQid = 2130837695;
			
			public const int txtQues = 2130837696;
			
			public const int TxtQues = 2130837550;
			
			public const int txtQuesID = 2130837697;
			
			public const int txtquestion = 2130837704;
			
			public const int TxtResult = 2130837551;
			
			public const int txtReview = 2130837797;
			
			public const int txtRExamName = 2130837698;
			
			public const int TxtScDetails = 2130837552;
			
			public const int txtscore = 2130837808;
			
			public const int TxtScrObt = 2130837553;
			
			public const int txtSel1 = 2130837798;
			
			public const int txtSel2 = 2130837799;
			
			public const int txtSerial = 2130837800;
			
			public const int TxtSerialNo = 2130837554;
			
			public const int txtSlno = 2130837801;
			
			public const int txtSmall = 2130837699;
			
			public const int txtSrNo = 2130837700;
			
			public const int TxtSrNo = 2130837555;
			
			public const int txtStatus = 2130837802;
			
			public const int TxtTime = 2130837556;
			
			public const int txtTot = 2130837803;
			
			public const int txt_message = 2130837804;
			
			public const int txt_subject = 2130837805;
			
			public const int txt_to = 2130837806;
			
			public const int visMain1 = 2130837809;
			
			public const int visMain11 = 2130837810;
			
			public const int webView1 = 2130837705;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			
			public const int boxheight = 2130903040;
			
			public const int boxwidth = 2130903041;
			
			public const int ButtonHeight = 2130903043;
			
			public const int ButtonWidth = 2130903044;
			
			public const int defaultpixels = 2130903049;
			
			public const int Dragndrop1_height = 2130903045;
			
			public const int Dragndrop1_width = 2130903046;
			
			public const int fontSize = 2130903050;
			
			public const int frag_answer_text_size = 2130903051;
			
			public const int HeaderFontSizePx = 2130903047;
			
			public const int integer_exam_review_screen = 2130903052;
			
			public const int points = 2130903053;
			
			public const int TextSizeLarge = 2130903048;
			
			public const int txtsize = 2130903042;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Layout
		{
			
			public const int about = 2130968604;
			
			public const int alertbox = 2130968576;
			
			public const int CatListTemp = 2130968577;
			
			public const int dialog = 2130968578;
			
			public const int disclaimer = 2130968579;
			
			public const int DragDropImage = 2130968598;
			
			public const int DragNDrop = 2130968580;
			
			public const int DragNdrop01 = 2130968599;
			
			public const int Exam = 2130968581;
			
			public const int ExamReviewQues = 2130968582;
			
			public const int examreviewques = 2130968605;
			
			public const int Exhibit = 2130968583;
			
			public const int exhibit = 2130968606;
			
			public const int feedback = 2130968584;
			
			public const int Feedback = 2130968600;
			
			public const int flashcard = 2130968585;
			
			public const int FrequentQues = 2130968586;
			
			public const int FrequentQuestions = 2130968601;
			
			public const int Grade = 2130968587;
			
			public const int GradeLayout = 2130968602;
			
			public const int ImageDragNDrop = 2130968588;
			
			public const int ListControl_ChildItem = 2130968589;
			
			public const int ListControl_Group = 2130968590;
			
			public const int Login = 2130968591;
			
			public const int login = 2130968607;
			
			public const int Mode = 2130968592;
			
			public const int notes = 2130968593;
			
			public const int ResultListTemp = 2130968594;
			
			public const int Results = 2130968595;
			
			public const int Review = 2130968596;
			
			public const int reviewalert = 2130968608;
			
			public const int ReviewListTemp = 2130968597;
			
			public const int ReviewScreenRowsLayout = 2130968603;
			
			public const int zMode = 2130968609;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			public const int loginmenu = 2131034113;
			
			public const int myMenu = 2131034112;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class Mipmap
		{
			
			public const int fullscreen_exit = 2131165184;
			
			public const int fullscreen_on = 2131165185;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public partial class String
		{
			
			public const int application_error = 2131099648;
			
			public const int disclaimer = 2131099649;
			
			public const int examconf = 2131099650;
			
			public const int link = 2131099651;
			
			public const int title = 2131099652;
			
			public const int title1 = 2131099653;
			
			public const int version = 2131099654;
			
			public const int weltitle = 2131099655;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
