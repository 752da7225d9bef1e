using UnityEngine;
/// <summary>
/// Uses its own transform and Rigidbody as the ball being struck (the cue ball in the code's
/// comments); all other balls come from gamec.allballs or from AiBall and AIBall.
/// </summary>
public class AI : MonoBehaviour {


	/// <summary>
	/// Transforms of this side's balls once groups are assigned. Loops stop at Length-2, so the
	/// last entry is never a target, and each index is read together with the same index of AIBall.
	/// </summary>
	public Transform[] AiBall;
	/// <summary>
	/// Hole transforms. The kick searches read indices 0..5 directly, and the unassigned cut search
	/// stores angles in a 15x6 table, so at least six entries are read and no more than six fit in
	/// that table.
	/// </summary>
	public Transform[] Holes;
	private float  sideXpos;
	/// <summary>
	/// Margin applied to half a diameter when placing side rays: the cut checks narrow the lane to
	/// diameter/2-accuracy, while the bank and plain-hit checks widen it to diameter/2+accuracy.
	/// </summary>
	public float accuracy;
	/// <summary>
	/// Per-ball clearance for the assigned branch, cleared at indices 0..6 each turn, so it needs
	/// at least seven entries; 0 means no clear line.
	/// </summary>
	public int[]  distance;
	/// <summary>
	/// Stroke strength of the chosen shot. SetSpeed writes it as a side effect and callers also
	/// assign its truncated return, so the last SetSpeed call in a chain decides it; difficulty 2
	/// and below clamp some fallback shots to 20.
	/// </summary>
	public int force=20;
	/// <summary>
	/// Starts true and the straight-shot searches clear it. In the unassigned branch it gates only
	/// the cut search; in the assigned branch it gates the cut, combination and bank searches
	/// together.
	/// </summary>
	public bool cut=true;
	/// <summary>
	/// Ball diameter in world units, used for ghost-ball offsets (one diameter behind a target on
	/// its line to a hole), for half-width ray offsets, and in the asin(diameter/distance) reach
	/// limit.
	/// </summary>
	public float diameter;
	/// <summary>
	/// Set when the cut search commits a shot; while it is false, the combination search runs.
	/// </summary>
	public bool GotMinAngle;
	/// <summary>
	/// Posed by SetStickDirection; posing it moves no ball.
	/// </summary>
	public Transform AIStick;
	public GameObject[] AIBall;
	/// <summary>
	/// Unit direction this ball is meant to travel; each search writes it before passing it to
	/// SetStickDirection.
	/// </summary>
	public Vector3 stickdir;
	/// <summary>
	/// Receives the stick's target position and the stickMove and forceapply flags at the end of
	/// SetStickDirection.
	/// </summary>
	public AIStick sickmove;
	/// <summary>
	/// Helper transform whose up vector serves as the vertical axis in cross products; its position
	/// is moved several times, but only its up direction is read.
	/// </summary>
	public Transform AIEmpty;
	/// <summary>
	/// Starts true; committing a cut or combination shot clears it, and the bank search after them
	/// runs only while it is still true.
	/// </summary>
	public bool  reflactionShot=true;
	/// <summary>
	/// Set when a combination shot is chosen.
	/// </summary>
	public bool  doublecut;
	/// <summary>
	/// Must be true together with playai before Update plans a stroke.
	/// </summary>
	public bool AllBallStop=true;
	/// <summary>
	/// Set when a single-cushion bank shot is chosen.
	/// </summary>
	public bool  reflactionPlayed;
	/// <summary>
	/// Cleared at the start of each plan and set by the straight, cut, combination and bank
	/// searches; while it stays false, the kick search and the plain-hit fallbacks run.
	/// </summary>
	public bool shot;
	/// <summary>
	/// Per-ball clearance for the unassigned branch, indexed like gamec.allballs; entries 0..14 are
	/// cleared each turn.
	/// </summary>
	public int[] distanceg;
	public GameControl gamec;
	/// <summary>
	/// Request flag: Update plans one stroke and clears it, so each turn needs a fresh request.
	/// </summary>
	public bool playai;
	/// <summary>
	/// Set to 90 degrees in Start; every reach limit is this value minus an angle in degrees.
	/// </summary>
	private float criticalAngle;
	/// <summary>
	/// With multi, gives a linear strength estimate, distance*multi-sub; for example, a distance of
	/// 20 gives 20*100-1600 = 400. Later SetSpeed calls in the same search replace it.
	/// </summary>
	public int sub=1600;
	public int multi=100;
	private int difficulty; // 1 is for easiest, 2 average and 3 is hardest
	/// <summary>
	/// Line from the object ball to its hole in the unassigned cut shot.
	/// </summary>
	public Vector3 directionToGo;
	/// <summary>
	/// Copy of the latest SetSpeed result; the assigned kick search stores 0.7 times force here
	/// instead.
	/// </summary>
	public float speedToGo;
	public Transform holeSelected;
	/// <summary>
	/// Mask for the RaycastAll that finds the cushion facing this ball in the kick searches.
	/// </summary>
	public LayerMask baseLayer;
	/// <summary>
	/// Ghost-ball point behind the target in the assigned kick searches; ReBounceShot overwrites it
	/// for every ball and hole it tries, so after a failed search it holds the last one tried.
	/// </summary>
	public Vector3 refBackPosition1;
	/// <summary>
	/// Set when a kick off a cushion is chosen.
	/// </summary>
	public bool reflactionSelected;
	/// <summary>
	/// Name of the chosen target ball.
	/// </summary>
	public string selectedObject;

	/// <summary>
	/// Reads the stored difficulty. A missing key gives 0, which fails every difficulty&gt;=1 test,
	/// so Update then chooses no aim.
	/// </summary>
	void  Start (){
		difficulty=PlayerPrefs.GetInt("Difficult");
		criticalAngle=90;
	}
	/// <summary>
	/// Runs every frame: it makes the Rigidbody non-kinematic with gravity each time. When playai
	/// and AllBallStop are both true, it runs exactly one of two planning branches, chosen by
	/// gamec.groupAsigned, because the first branch clears playai. Within a branch, each search
	/// writes stickdir, force, holeSelected and related fields, so when several searches succeed
	/// the last one to write wins.
	/// </summary>
	void  Update (){
		rigidbody.isKinematic=false;
		rigidbody.useGravity=true;
		// Unassigned branch: targets come from gamec.allballs[0..14], skipping inactive balls and
		// the one named 8.
		if (!gamec.groupAsigned && playai && AllBallStop) {
			playai=false;
			rigidbody.constraints=RigidbodyConstraints.None;//to make ball movable, we have to set to none
			// Resets the distances from the previous turn. A zero here means the ball has no
			// straight line. Indices 0..14 assume distanceg and allballs have at least 15 slots.
			for (int i=0;i<=14;i++) distanceg [i]=0;
			shot=false;	
			// Straight-shot search, from difficulty 2: for each ball, two rays parallel to the
			// line toward it, offset sideways from this ball's centre, must both hit a Hole first.
			if(difficulty>=2){
				for (int i=0;i<=14;i++) {
					if(gamec.allballs[i].active && gamec.allballs[i].name!="8"){
						Vector3 dir =(gamec.allballs[i].transform.position-transform.position).normalized;
						// This vector is vertical, so the cross product on the next line lies flat
						// on the table, perpendicular to dir.
						Vector3 ball2Cue =(transform.position+Vector3.up*sideXpos-transform.position).normalized;
						Vector3 perpendicular =Vector3.Cross(dir,ball2Cue).normalized; //used to find any point on the tangent of the ball
						Vector3 onBallEdge =transform.position+perpendicular*sideXpos;
						Vector3 perpendicular2 =Vector3.Cross(dir,-ball2Cue).normalized; 
						Vector3 onBallEdge2 =transform.position+perpendicular2*sideXpos;
						RaycastHit hit;
						if (Physics.Raycast(onBallEdge,dir,out hit, Mathf.Infinity) && hit.collider.gameObject.tag=="Hole") {
							RaycastHit otherhit;
							if (Physics.Raycast(onBallEdge2,dir,out otherhit, Mathf.Infinity) && otherhit.collider.gameObject.tag=="Hole") {
								// Truncated to int: a centre distance of 4.6 with diameter 1
								// stores 3, while a gap under 1 truncates to 0 and then reads as
								// no line.
								distanceg[i]=(int)((gamec.allballs[i].transform.position-transform.position).magnitude-diameter);
								//find the ball which is near to cue ball but not touching cue
								cut=false;
							}
						}
					}
				}
				float minvale=1000; //set some high value to compare
				// Takes the smallest non-zero entry. If every entry is 0, minvale stays 1000 and
				// distanceSelected stays 0 unless some entry equals 1000.
				for (int i=0;i<=distanceg.Length-1;i++) if(distanceg[i]!=0) if(distanceg[i]<minvale) minvale=distanceg[i];
				int distanceSelected=0;
				// On ties the highest index wins, because each later match overwrites the earlier
				// one.
				for (int i=0;i<=distanceg.Length-1;i++) if(distanceg[i]==minvale) distanceSelected=i;
				if(!cut) {
					shot=true;
					// Straight shot: aims at the chosen ball's centre.
					stickdir=(gamec.allballs[distanceSelected].transform.position-transform.position).normalized;
					SetStickDirection((gamec.allballs[distanceSelected].transform.position-transform.position).normalized);
					RaycastHit die;
					// The ray starts at the target's centre and runs along the aim; the first
					// collider it meets is the end point of the speed chain.
					if(Physics.Raycast(gamec.allballs[distanceSelected].transform.position, stickdir, out die, Mathf.Infinity)){
						// Two-leg speed chain: the target must reach that collider at speed 1, and
						// the second call measures from this ball to the same collider, so it
						// covers both legs with that arrival speed.
						float speedc=SetSpeed(die.collider.gameObject.transform.position,gamec.allballs[distanceSelected].transform.position,stickdir,1);
						force=(int)SetSpeed(die.collider.gameObject.transform.position,transform.position,stickdir,speedc);
						selectedObject=gamec.allballs[distanceSelected].name;
						RaycastHit diehole;
						// holeSelected changes only when the first hit within 200 units is a Hole.
						if(Physics.Raycast(gamec.allballs[distanceSelected].transform.position, stickdir, out diehole,200)){
							if(diehole.collider.tag=="Hole") holeSelected=diehole.collider.transform;
						}
					}
				}
			}
			// Difficulty 3 only: cut, combination and bank searches for the unassigned branch.
			if (difficulty>=3) {
				if(cut==true) {
					// Cut search, skipped while gamec.AIMode is 3.
					if(gamec.AIMode !=3){

						float angleu=0;
						// st[i,j] holds the cut angle for ball i into hole j, or 0 when that angle
						// is over the reach limit; the 15x6 size bounds i to 0..14 and j to 0..5.
						float[,] st=new float[15,6];
						Vector3 selected = new Vector3();
						for (int i=0;i<=14;i++){
							if (gamec.allballs[i].active==true && gamec.allballs[i].name!="8" ) {
								for (int j=0;j<=Holes.Length-1;j++) {
									Vector3 dir = (Holes[j].position - gamec.allballs[i].transform.position).normalized;
									float distance = (gamec.allballs[i].transform.position-transform.position).magnitude;
									// asin(diameter/distance) is the angle one diameter covers as
									// seen from this ball. When distance is less than diameter the
									// argument exceeds 1, Asin returns NaN, and the comparison
									// below fails, leaving st at 0.
									float angle=Mathf.Asin(diameter/distance);
									// 57.29578 is degrees per radian. For example, diameter 1 at
									// distance 2 gives asin(0.5) = 30 degrees and a limit of 90-30
									// = 60.
									angleu=(criticalAngle-angle*57.29578f);
									// The angle between the ball-to-hole line and the line from
									// this ball to the target is how far the shot must cut; only
									// angles within the limit are stored.
									if(Vector3.Angle(Holes[j].position-gamec.allballs[i].transform.position,gamec.allballs[i].transform.position-transform.position)<=angleu) st[i,j]= Vector3.Angle(Holes[j].position-gamec.allballs[i].transform.position,gamec.allballs[i].transform.position-transform.position);
								}
							}
						}
						// Starts as the limit computed for the last ball and hole evaluated above;
						// each accepted candidate then lowers it to its own angle.
						float criticalangle=angleu;
						int numb=0;
						int numh=0;
						for (int i=0;i<=14;i++) {
							if(gamec.allballs[i].active==true && gamec.allballs[i].name!="8") {
								for(int j=0;j<=Holes.Length-1;j++){
									// Zero means unreachable and is skipped. Because criticalangle
									// drops to each accepted angle, only a smaller cut can replace
									// an earlier choice.
									if(st[i,j]<criticalangle && st[i,j]!=0) {
										RaycastHit isnthChecker;  // whether the ball is in nearby the cue(first primary check. second one is in bottom)
										RaycastHit isnthChecker1; //whether the ball is in nearby the cue(first primary check)
										RaycastHit isnthChecker1d;// Cue->hole
										RaycastHit isnthChecker2d;//Cue->hole
										Vector3 direc = (Holes[j].position - gamec.allballs[i].transform.position).normalized;
										Vector3 dir = (Holes[j].position - gamec.allballs[i].transform.position).normalized;
										// upd sits directly above the ball, so updir is vertical
										// and per lies flat across the hole line.
										Vector3 upd = gamec.allballs[i].transform.position + Vector3.up * diameter;// look on top of the ball to see the ball is on the edge of the hole
										Vector3 updir = (upd-gamec.allballs[i].transform.position).normalized;
										Vector3 per = Vector3.Cross(dir,updir);
										// econt and econt2 sit half a diameter to either side of
										// the ball's centre, so the two rays trace the edges of
										// its path to the hole.
										Vector3 econt =gamec.allballs[i].transform.position+per*(diameter/2);
										Vector3 econt2 =gamec.allballs[i].transform.position+-per*(diameter/2);
										if (Physics.Raycast(econt,direc, out isnthChecker2d, Mathf.Infinity) && isnthChecker2d.collider.tag=="Hole"){ 
											if (Physics.Raycast(econt2,direc, out isnthChecker1d, Mathf.Infinity) && isnthChecker1d.collider.tag=="Hole"){
												// Ghost-ball point: one diameter back from the
												// target along its hole line, where this ball's
												// centre must be at the moment of contact.
												Vector3 nearpos= gamec.allballs[i].transform.position+-direc*diameter; //backpoint of the ball
												selected=nearpos;
												Vector3 dn = (nearpos - transform.position).normalized;	
												Vector3 cross = Vector3.Cross(dn, (transform.position+Vector3.up*diameter-transform.position).normalized);
												// Side rays from this ball, narrowed by accuracy;
												// both must reach the ghost point without hitting
												// anything.
												Vector3 positionForward =transform.position+cross*(diameter/2-accuracy);
												Vector3 positionBack =transform.position+-cross*(diameter/2-accuracy);

												RaycastHit isCheck; //whether im blocking on the way to hole 
												RaycastHit isCheck1; //whether im blocking on the way to hole 2
												if(!Physics.Raycast(positionForward,dn, out isCheck,(nearpos-transform.position).magnitude)){ //backball to cue first check
													if(!Physics.Raycast(positionBack,dn, out isCheck1, (nearpos-transform.position).magnitude)){ //backball to cue second check
														stickdir = (nearpos - transform.position).normalized;
														// Linear estimate: a hole 20 away gives 20*100-1600
														// = 400. The commit pass below replaces it through
														// SetSpeed.
														force =(int)((Holes[j].position-transform.position).magnitude*multi-sub);//higher force for far ball
														criticalangle=st[i,j];
														numb=i;
														numh=j;
													}
												}
											}
										}
									}
								}
							}
						}
						// Commit pass: any entry equal to criticalangle is played, using the
						// stickdir left by the last accepted candidate.
						for (int i=0;i<=14;i++) if(gamec.allballs[i].active==true && gamec.allballs[i].name!="8") {
							for(int j=0;j<=Holes.Length-1;j++) {
								if(st[i,j] ==criticalangle) {
									GotMinAngle=true; //we are sure that this ball is the closest to hole
									if(GotMinAngle) {
										reflactionShot=false;
										shot=true;
										SetStickDirection(stickdir);	
										Vector3 pp = (Holes[j].position-gamec.allballs[i].transform.position).normalized;
										directionToGo=pp;
										// Speed chain from the hole backwards: the target must
										// leave with enough speed to arrive at speed 1.
										force=(int)SetSpeed(Holes[j].position,gamec.allballs[i].transform.position,pp,1);
										selectedObject=gamec.allballs[i].name;
										Vector3 backpos=gamec.allballs[i].transform.position+-pp*(diameter/2);//we are sure that back position is accessible
										// The needed speed is divided by the cosine of the angle
										// between the aim and the hole line; at 60 degrees the
										// cosine is 0.5, so the target speed doubles.
										float ang=Vector3.Angle(stickdir,pp)*Mathf.Deg2Rad;
										force=(int)SetSpeed(backpos,transform.position,stickdir,force/Mathf.Cos(ang));
										speedToGo=force;
										holeSelected=Holes[j];
									}
								}
							}
						}
					}

				}
				// Combination search, run while no cut shot was committed: ball k is struck first
				// and sends ball i into hole j.
				if(difficulty>=3) {
					if(GotMinAngle==false ) {
						float threesixty=180;
						for (int i=0;i<=14;i++){
							if (gamec.allballs[i].active==true && gamec.allballs[i].name!="8") {
								for (int j=0;j<=Holes.Length-1;j++) {
									Vector3 dirB = (gamec.allballs[i].transform.position - Holes[j].position).normalized;
									// posOff is the ghost point behind ball i on its hole line,
									// where ball k's centre must be at contact.
									Vector3 posOff = gamec.allballs[i].transform.position + dirB * diameter;
									// Inactive balls and the 8 are skipped as the first contact.
									for(int k=0;k<=14;k++){
										if(k!=i && gamec.allballs[k].active==true && gamec.allballs[k].name!="8"){
											// Reach limit from this ball to ball k, worked out as
											// in the cut search.
											float angle = Mathf.Asin(diameter/(gamec.allballs[k].transform.position-transform.position).magnitude);
											float angle2u=criticalAngle-angle*57.29578f;
											Vector3 dirforblock=(posOff-gamec.allballs[k].transform.position).normalized;
											// dirforblock is k's travel toward posOff, and
											// dirforblock2 is this ball's aim at the point one
											// diameter behind k along that travel; the angle
											// between them is the first cut.
											Vector3 dirforblock2=(gamec.allballs[k].transform.position+-dirforblock*diameter-transform.position).normalized;
											if(Vector3.Angle(dirforblock,dirforblock2)<=angle2u){
											
												// Limit for the second cut, from the ratio
												// diameter/|i-k| taken as radians; a ratio of 0.25
												// gives 90-14.3 = 75.7 degrees.
												float anglei= diameter/(gamec.allballs[i].transform.position - gamec.allballs[k].transform.position).magnitude;
												float angle2b=criticalAngle-anglei*57.29578f;
												Vector3 direction1=(gamec.allballs[i].transform.position - gamec.allballs[k].transform.position).normalized;
												Vector3 direction2=(Holes[j].position-gamec.allballs[i].transform.position).normalized;
												// Second cut: the angle between k's line to i and
												// i's line to the hole.
												if(Vector3.Angle(direction1,direction2)<=angle2b){
													RaycastHit ballChecks1;
													RaycastHit ball2Checks2;
													AIEmpty.position=gamec.allballs[i].transform.position;
													Vector3 Bperpendiclar = Vector3.Cross(-dirB,AIEmpty.up).normalized;
													Vector3 pos1=gamec.allballs[i].transform.position+Bperpendiclar*(diameter/2);
													Vector3 pos2=gamec.allballs[i].transform.position+-Bperpendiclar*(diameter/2);
													// angle2b+angle2b<180 holds whenever angle2b is
													// under 90. Rays from i's two edges toward the hole
													// must each hit a Hole within 100 units.
													if(angle2b+angle2b<threesixty &&Physics.Raycast(pos1,-dirB, out ballChecks1, 100) && ballChecks1.collider.tag=="Hole"){
														if(Physics.Raycast(pos2,-dirB, out ball2Checks2, 100) && ball2Checks2.collider.tag=="Hole"){
															AIEmpty.position=gamec.allballs[k].transform.position;
															Vector3 Kperpendiclar = Vector3.Cross(direction1,AIEmpty.up).normalized;
															pos1=gamec.allballs[k].transform.position+Kperpendiclar*(diameter/2);
															pos2=gamec.allballs[k].transform.position+-Kperpendiclar*(diameter/2);
															Vector3 backSenario=(gamec.allballs[i].transform.position+dirB*diameter-gamec.allballs[k].transform.position).normalized;
															
															// k's two edge rays along direction1 must meet
															// nothing within the distance from k to posOff.
															if(!Physics.Raycast(pos1,direction1, out ballChecks1,(posOff-gamec.allballs[k].transform.position).magnitude)){ //if there is no ball in pathway from i to backpoint
																if(!Physics.Raycast(pos2,direction1, out ball2Checks2,(posOff-gamec.allballs[k].transform.position).magnitude)){
																	
																	AIEmpty.position=transform.position;
																	Vector3 Aperpendiclar = Vector3.Cross(direction2,AIEmpty.up).normalized;
																	pos1=transform.position+Aperpendiclar*(diameter/2);
																	pos2=transform.position+-Aperpendiclar*(diameter/2);
																	// Side rays from this ball, offset across direction2
																	// and cast along it, must be clear up to the length
																	// from this ball to the point one diameter behind k
																	// along direction1.
																	if(!Physics.Raycast(pos1,direction2, out ballChecks1,(gamec.allballs[k].transform.position+-direction1*diameter-transform.position).magnitude)){ //if there is no ball in pathway from backpoint to hole
																		if(!Physics.Raycast(pos2,direction2, out ball2Checks2,(gamec.allballs[k].transform.position+-direction1*diameter-transform.position).magnitude)){
																			doublecut=true;
																			reflactionShot=false;  //this is to prevent from execution reflaction or else
																			stickdir=dirforblock2;
																			Vector3 direc= (Holes[j].position - gamec.allballs[k].transform.position).normalized;
																			// Speed chain backwards: i to the hole at speed 1,
																			// then k to i divided by the cosine of the second
																			// cut, then this ball to k divided by the cosine of
																			// the first cut.
																			force=(int)SetSpeed(Holes[j].position,gamec.allballs[i].transform.position,direc,1);
																			holeSelected=Holes[j];
																			Vector3 pos=gamec.allballs[k].transform.position+-direc*(diameter/2);
																			Vector3 dirk= (pos-gamec.allballs[i].transform.position).normalized;
																			float ang1=Vector3.Angle(direc,dirk)*Mathf.Deg2Rad;
																			force=(int)SetSpeed(pos,gamec.allballs[i].transform.position,dirk,force/Mathf.Cos(ang1));
																			holeSelected=Holes[j];
																			Vector3 posb=gamec.allballs[i].transform.position+-dirk*(diameter)/2;
																			float ang2=Vector3.Angle(dirk,stickdir)*Mathf.Deg2Rad;
																			force=(int)SetSpeed(posb,transform.position,stickdir,force/Mathf.Cos(ang2));
																			holeSelected=Holes[j];																	
																			shot=true;
																			SetStickDirection(stickdir);
																			reflactionShot=false;
																			// Pushing the counters past their limits ends all
																			// three loops after the first accepted combination.
																			i=k=15;
																			j=6;
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// Bank search, run unless a cut or combination shot cleared reflactionShot: this
				// ball goes off one cushion and then straight down ball i's line to the hole.
				if(difficulty>=3){
					if(reflactionShot==true){
						for (int i=0;i<=14;i++) {
							if(gamec.allballs[i].active && gamec.allballs[i].name!="8"==true ){
								for (int j=0;j<=Holes.Length-1;j++) { //My reflaction shot with a ball near me
									RaycastHit hit,hit1;
									// dir points from the hole through the ball, so this ray finds
									// the cushion behind the ball.
									Vector3 dir = (gamec.allballs[i].transform.position - Holes[j].position).normalized;
									if(Physics.Raycast(gamec.allballs[i].transform.position,dir,out hit,Mathf.Infinity) && hit.collider.tag=="board"){
										// boardpos is where a ball centre sits when touching that
										// cushion: the hit distance less half a diameter.
										Vector3 boardpos = gamec.allballs[i].transform.position + dir*(hit.distance-diameter/2);
										Vector3 direction =(boardpos+hit.normal*1-boardpos).normalized;
										
										Vector3 towardreflactor=Vector3.Reflect(gamec.allballs[i].transform.position,direction); // get the towards reflactor 
										float ang1=Vector3.Angle(-dir,direction);
										float ang2=Vector3.Angle((transform.position-boardpos).normalized,direction);
										// Reflection test: the angle between the cushion normal
										// and the line toward the hole must match, within 1
										// degree, the angle between the normal and the line back
										// to this ball.
										if(!(Mathf.Abs(ang1-ang2)>1)){
											Vector3 dir2=Vector3.Cross(-dir,(gamec.allballs[i].transform.position+Vector3.up*1-gamec.allballs[i].transform.position).normalized);
											// Two rays from either side of the hole, widened by
											// accuracy, must reach the cushion along dir.
											Vector3 posdir1=Holes[j].position+dir2*(diameter/2+accuracy);
											Vector3 posdir2=Holes[j].position+-dir2*(diameter/2+accuracy);
											RaycastHit hit1dd,hit2dd; // distance between ball to hole
											if(Physics.Raycast(posdir1,dir,out hit1dd,Mathf.Infinity) && hit1dd.collider.tag=="board" && Physics.Raycast(posdir2,dir,out hit2dd,Mathf.Infinity) && hit2dd.collider.tag=="board"){ //I don't want any ball in direct line to hole to screw it up
												Vector3 Cdir2=Vector3.Cross((boardpos-transform.position).normalized,(transform.position+Vector3.up*1-transform.position).normalized);
												Vector3 Cpara1=transform.position+Cdir2*(diameter/2+accuracy);
												Vector3 Cpara2=transform.position+-Cdir2*(diameter/2+accuracy);
												// Side rays from this ball toward boardpos must
												// reach the cushion first.
												if(Physics.Raycast(Cpara1,(boardpos-transform.position).normalized,out hit1dd,Mathf.Infinity) && hit1dd.collider.tag=="board" ){
													if(Physics.Raycast(Cpara2,(boardpos-transform.position).normalized,out hit2dd,Mathf.Infinity) && hit2dd.collider.tag=="board" ){
														stickdir=(boardpos-transform.position).normalized;
														// Speed chain: ball i to the hole at speed 1, then
														// this ball to boardpos carrying that speed, with no
														// cosine term.
														force=(int)SetSpeed(Holes[j].position,gamec.allballs[i].transform.position,-dir,1);
														force=(int)SetSpeed(boardpos,transform.position,stickdir,force);
														holeSelected=Holes[j];
														shot=true;
														SetStickDirection(stickdir);
														// Ends both loops after the first accepted bank.
														i=15;
														j=Holes.Length;
														reflactionPlayed=true;															
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				
			}
			// Kick search, from difficulty 1, run when no search above set shot: this ball goes
			// off a cushion to the ghost point behind a target.
			if (shot==false&&difficulty>=1) {
				bool delayFlag=false;		
				for (int k =0;k<=14;k++) { //Now find out the close ball in the wall
					if(gamec.allballs[k].active==true && gamec.allballs[k].name!="8"){
						AIEmpty.position=transform.position;
						Vector3 dir2 =(gamec.allballs[k].transform.position-transform.position).normalized;
						for(int j=0;j<=5;j++) {
							RaycastHit ChlethitOnHole;				
							Vector3 dir = (Holes[j].position - gamec.allballs[k].transform.position).normalized;	
							// posb is the ghost point one diameter behind the ball on its line to
							// hole j.
							Vector3 posb=gamec.allballs[k].transform.position+-dir*diameter;
						
							float dist=(posb-transform.position).magnitude;
							Vector3 pos= Vector3.zero;
							Vector3 direc= Vector3.zero;
							// The ray from the hole back through the ball finds the cushion behind
							// it; that cushion's normal picks the wall used below.
							if(Physics.Raycast(Holes[j].position,-dir,out ChlethitOnHole, Mathf.Infinity) && ChlethitOnHole.collider.tag=="board"){
								GameObject go=null;
								RaycastHit[] hits;
								// Cast from this ball against that normal, within 100 units on
								// baseLayer, to measure how far this ball is from that wall.
								hits= Physics.RaycastAll(transform.position, -ChlethitOnHole.normal, 100F,baseLayer);
								GameObject board=null;
								Vector3 pont=new Vector3();
								// Takes the first board hit in the array. If there is none, pont
								// stays at the origin and dist keeps the length from this ball to
								// the ghost point.
								for (int i = 0; i < hits.Length; i++) {
									if (hits[i].collider.tag=="board") {
										board = hits[i].collider.gameObject;
										dist=hits[i].distance;
										pont=hits[i].point;
										break;
									}
								}
								
								// posC mirrors this ball across the wall: it lies the same
								// distance beyond the wall point. The straight line from posC to
								// the ghost point crosses the wall where the kick must land.
								Vector3 posC =pont+-ChlethitOnHole.normal*(dist);
								Vector3 direction=(posb-posC).normalized;
								
								RaycastHit casthit;	
								// casthit.point is that landing point, found by casting from the
								// ghost point toward the mirror point.
								if(Physics.Raycast(posb,-direction, out casthit, Mathf.Infinity) && casthit.collider.tag=="board"){
									// Aims at the landing point, pulled half a diameter back onto
									// the table along the return line.
									Vector3 dir3t =(casthit.point+direction*diameter/2-transform.position).normalized;
									direc=Vector3.Cross(dir3t,Vector3.up);
									pos=transform.position+direc*diameter/2;
									
									RaycastHit ctemp; //whether im blocking on the way to hole 
									// Both edge rays of this ball toward the landing point must
									// hit a cushion first, then both edge rays of the target along
									// the return line, plus a forward ray from its far edge.
									if(Physics.Raycast(pos,dir3t, out ctemp, Mathf.Infinity) && ctemp.collider.tag=="board"){
										direc=Vector3.Cross(dir3t,-Vector3.up);
										pos=transform.position+direc*diameter/2;
										
										if(Physics.Raycast(pos,dir3t, out ctemp, Mathf.Infinity) && ctemp.collider.tag=="board"){ 
											direc=Vector3.Cross(-direction,Vector3.up);
											pos=gamec.allballs[k].transform.position+direc*diameter/2;
											if(Physics.Raycast(pos,-direction, out ctemp, Mathf.Infinity) && ctemp.collider.tag=="board"){
												pos=gamec.allballs[k].transform.position+-direc*diameter/2;
												if(Physics.Raycast(pos,-direction, out ctemp, Mathf.Infinity) && ctemp.collider.tag=="board" &&Physics.Raycast(pos,direction, out ctemp, Mathf.Infinity) && ctemp.collider.tag=="board" ){ //for obstacles
													pos=gamec.allballs[k].transform.position+-direc*diameter/2;  //I think this is right position
													if(Physics.Raycast(pos,direction, out ctemp, Mathf.Infinity)&&  ctemp.collider.tag=="board"){ //see's for obstacles from ball to hole
														// Marks a kick as found so the plain-hit fallback is
														// skipped; shot itself stays false.
														delayFlag=true;
														dir2 =dir3t;
														stickdir=dir2;
														// Speed chain: target to hole at speed 1, then a
														// second call measured from the ghost point to the
														// landing point.
														force =(int)SetSpeed(gamec.allballs[k].transform.position,Holes[j].position,stickdir,1);
														selectedObject=gamec.allballs[k].name;
														Vector3 dd1 =casthit.point+direction*diameter/2;
														force =(int)SetSpeed(posb,dd1,stickdir,force);
														holeSelected=Holes[j];
														SetStickDirection(stickdir);
														// Calls any method named Emitstar on AIBall[1]'s
														// scripts.
														AIBall[1].SendMessage("Emitstar");
														
														// Ends only the hole loop; the ball loop goes on, so
														// a later ball that also passes replaces this aim.
														j=5;
														reflactionSelected=true;
														
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// Last resort: aims straight at the first active ball other than the 8, with no lane
				// check. On difficulty 2 and below, the stroke is capped at 20.
				if(delayFlag==false && difficulty>=1){
					for(int i=0; i<=14; i++){
						if(gamec.allballs[i].active==true && gamec.allballs[i].name!="8"){
							AIEmpty.position=transform.position;
							Vector3 dir4 =(gamec.allballs[i].transform.position-transform.position).normalized;
							Vector3 ccross = Vector3.Cross(dir4,AIEmpty.up).normalized;
							Vector3 positionForward =transform.position+ccross*(diameter/2+accuracy);
							Vector3 positionBack =transform.position+-ccross*(diameter/2+accuracy);
							RaycastHit ctemp; //whether there is ball in front of cue ball
							RaycastHit ctemp1;// same as above
							// For a ball 6 away this gives (6+10)*3/8 = 6.
							force =(int)SetSpeed(gamec.allballs[i].transform.position,transform.position,stickdir,1);
							selectedObject=gamec.allballs[i].name;
							if(difficulty<=2)force=20;//to get not powerful 
							delayFlag=false;
							stickdir=dir4;
							SetStickDirection(stickdir);
							// Stops after the first eligible ball.
							i=15;
						}
					}
				}
			}
		}
		// Assigned branch: positions come from AiBall and active state from AIBall at the same
		// index, over indices 0 to Length-2.
		if (gamec.groupAsigned && playai && AllBallStop) { 
						// Similar to regular play
			playai=false;
			rigidbody.constraints=RigidbodyConstraints.None;//to make ball movable, we have to set to none
			// Needs distance to hold at least seven entries.
			for (int i=0;i<=6;i++) distance [i]=0;  //Set Distance to zero at first
			shot=false;	

			if(difficulty>=2){	//I won't calcute if the difficulty is easy
				for (int i=0;i<=AiBall.Length-2;i++) {
					if(AIBall[i].active==true){
						Vector3 dir =(AiBall[i].position-transform.position).normalized;
						Vector3 ball2Cue =(transform.position+Vector3.up*sideXpos-transform.position).normalized;
						Vector3 perpendicular =Vector3.Cross(dir,ball2Cue).normalized; //two points in tangent line of the ball
						Vector3 onBallEdge =transform.position+perpendicular*sideXpos;
						Vector3 perpendicular2 =Vector3.Cross(dir,-ball2Cue).normalized; 
						Vector3 onBallEdge2 =transform.position+perpendicular2*sideXpos;
						RaycastHit hit;
						if (Physics.Raycast(onBallEdge,dir,out hit, Mathf.Infinity) && hit.collider.gameObject.tag=="Hole") {
							RaycastHit otherhit;
							if (Physics.Raycast(onBallEdge2,dir,out otherhit, Mathf.Infinity) && otherhit.collider.gameObject.tag=="Hole") {
								distance[i]=(int)((AiBall[i].position-transform.position).magnitude-diameter);
								cut=false; // no need to get cut, if there is ball between the ball and the cue
							}
						}
					}
				}
				float minvale=1000;
				for (int i=0;i<=distance.Length-1;i++) if(distance[i]!=0) if(distance[i]<minvale) minvale=distance[i]; // get min value excluding 0;
				int distanceSelected=0;
				for (int i=0;i<=distance.Length-1;i++) if(distance[i]==minvale) distanceSelected=i;
				if(cut==false) { //for cut, we don't hit the 8 ball
					shot=true;
					stickdir=(AiBall[distanceSelected].position-transform.position).normalized;
					SetStickDirection((AiBall[distanceSelected].position-transform.position).normalized);
					RaycastHit die;
					if(Physics.Raycast(AiBall[distanceSelected].position, stickdir, out die, Mathf.Infinity)){
						// Linear estimate from the distance beyond the target plus the distance to
						// it; the two SetSpeed calls below replace it.
						force=(int)((die.distance+(AiBall[distanceSelected].position-transform.position).magnitude)*multi-sub); 
					}
					// Same two-leg speed chain as the unassigned straight shot.
					float speedc=SetSpeed(die.collider.gameObject.transform.position,AiBall[distanceSelected].transform.position,stickdir,1);
					force=(int)SetSpeed(die.collider.gameObject.transform.position,transform.position,stickdir,speedc);
					RaycastHit diehole;
					selectedObject=AiBall[distanceSelected].name;
					if(Physics.Raycast(AiBall[distanceSelected].position, stickdir, out diehole,200)){
						if(diehole.collider.tag=="Hole") holeSelected=diehole.collider.transform;
					}
				}
			}
			// Runs from difficulty 2 here, where the unassigned branch needs 3. cut must still be
			// true, so a found straight shot skips the cut, combination and bank searches
			// together.
			if (difficulty>=2&&cut==true) {
				if(gamec.AIMode !=3) {
					float angleu=0;
					// Sized from this side's ball count and the hole count.
					float[,] st=new float[AiBall.Length-1,Holes.Length];
					Vector3 selected = new Vector3();
					for (int i=0;i<=AiBall.Length-2;i++) {
						if (AIBall[i].active==true) {
							for (int j=0;j<=Holes.Length-1;j++) {
								Vector3 dir = (Holes[j].position - AiBall[i].position).normalized;
								float distance = (AiBall[i].position-transform.position).magnitude;
								float angle=Mathf.Asin(diameter/distance);
								angleu=(criticalAngle-angle*57.29578f); 
								if(Vector3.Angle(Holes[j].position-AiBall[i].position,AiBall[i].position-transform.position)<=angleu) st[i,j]= Vector3.Angle(Holes[j].position-AiBall[i].position,AiBall[i].position-transform.position); //assigning angles to array to get min value
							}
						}
					}
					// Same smallest-cut rule as the unassigned search, starting from the last
					// limit computed.
					float criticalangle=angleu;
					int numb=0;
					int numh=0;
					for (int i=0;i<=AiBall.Length-2;i++) {
						if(AIBall[i].active==true) {
							for(int j=0;j<=Holes.Length-1;j++){
								if(st[i,j]<criticalangle && st[i,j]!=0) {
									RaycastHit isnthChecker;  // whether the ball is in nearby the cue(first primary check)
									RaycastHit isnthChecker1;// whether the ball is in nearby the cue(first primary check)
									RaycastHit isnthChecker1d;// Cue->hole
									RaycastHit isnthChecker2d;//Cue->hole
									Vector3 direc = (Holes[j].position - AiBall[i].position).normalized;
									Vector3 dir = (Holes[j].position - AiBall[i].position).normalized;
									Vector3 upd = AiBall[i].position + Vector3.up * diameter;// look on top of the ball to see the ball is on the edge of the hole
									Vector3 updir = (upd-AiBall[i].position).normalized;
									Vector3 per = Vector3.Cross(dir,updir);
									Vector3 econt =AiBall[i].position+per*(diameter/2);
									Vector3 econt2 =AiBall[i].position+-per*(diameter/2);
									if (Physics.Raycast(econt,direc, out isnthChecker2d, Mathf.Infinity) && isnthChecker2d.collider.tag=="Hole"){ 
										if (Physics.Raycast(econt2,direc, out isnthChecker1d, Mathf.Infinity) && isnthChecker1d.collider.tag=="Hole"){
											Vector3 nearpos= AiBall[i].position+-direc*diameter; //backpoint of the ball
											selected=nearpos;
											Vector3 dn = (nearpos - transform.position).normalized;	
											Vector3 cross = Vector3.Cross(dn, (transform.position+Vector3.up*diameter-transform.position).normalized); // find perpendicular to get any point of the ball to know the ball's pathway
											Vector3 positionForward =transform.position+cross*(diameter/2-accuracy);
											Vector3 positionBack =transform.position+-cross*(diameter/2-accuracy);
											RaycastHit isCheck; //whether im blocking on the way to hole 
											RaycastHit isCheck1; //whether im blocking on the way to hole 
											if(!Physics.Raycast(positionForward,dn, out isCheck,(nearpos-transform.position).magnitude)){
												if(!Physics.Raycast(positionBack,dn, out isCheck1,(nearpos-transform.position).magnitude)){
													// No linear strength estimate is made here; force
													// comes from the commit pass.
													stickdir = (nearpos - transform.position).normalized;
													criticalangle=st[i,j];
													numb=i;
													numh=j;
												}
											}
										}
									}
								}
							}
						}
					}
					
					for (int i=0;i<=AiBall.Length-2;i++) {
						if(AIBall[i].active==true) {
							for(int j=0;j<=Holes.Length-1;j++){
								
								// Commit pass as in the unassigned branch, except that the hole
								// and the target name are recorded only at difficulty 3 and above.
								if(st[i,j] ==criticalangle) {
									GotMinAngle=true; //we are sure that this ball is the ball closest to the cue
									if(GotMinAngle){
										reflactionShot=false;
										shot=true;
										SetStickDirection(stickdir);	
										Vector3 pp = (Holes[j].position-AiBall[i].position).normalized;
										force=(int)SetSpeed(Holes[j].position,AiBall[i].position,pp,1);
										Vector3 backpos=AiBall[i].position+-pp*(diameter/2);//we are sure that back position is accessible
										float ang=Vector3.Angle(stickdir,pp)*Mathf.Deg2Rad;
										force=(int)SetSpeed(backpos,transform.position,stickdir,force/Mathf.Cos(ang));
										if(difficulty>=3){
											holeSelected=Holes[j];
											selectedObject=AiBall[i].name;
										}
									}
								}
							}
						}
					}
				}
				// Combination search with the same geometry as the unassigned version, run while
				// no cut shot was committed.
				if(GotMinAngle==false ){
					float threesixty=180;//critical angle
					for (int i=0;i<=AiBall.Length-2;i++){
						if (AIBall[i].active==true ) {
							for (int j=0;j<=Holes.Length-1;j++) {
								Vector3 dirB = (AiBall[i].position - Holes[j].position).normalized;
								Vector3 posOff = AiBall[i].position + dirB * diameter;
								// As in the unassigned branch, inactive balls are skipped as k.
								for(int k=0;k<=AiBall.Length-2;k++) if(AIBall[k].active==true){
									
									//check for ball i which I can shoot from any accessible angle
									float angle = Mathf.Asin(diameter/(AiBall[k].position-transform.position).magnitude);
									float angle2u=criticalAngle-angle*57.29578f; //max angle that accessible
									Vector3 dirforblock=(posOff-AiBall[k].position).normalized;
									Vector3 dirforblock2=(AiBall[k].position+-dirforblock*diameter-transform.position).normalized; // ball to claused  back ball 1
									if(Vector3.Angle(dirforblock,dirforblock2)<=angle2u){
										
										float anglei= diameter/(AiBall[i].position - AiBall[k].position).magnitude;
										float angle2b=criticalAngle-anglei*57.29578f;
										Vector3 direction1=(AiBall[i].position - AiBall[k].position).normalized;
										Vector3 direction2=(Holes[j].position-AiBall[i].position).normalized;
										if(Vector3.Angle(direction1,direction2)<=angle2b){
											RaycastHit ballChecks1,ball2Checks2;
											AIEmpty.position=AiBall[i].position;
											Vector3 Bperpendiclar = Vector3.Cross(-dirB,AIEmpty.up).normalized; //two points of the backball in perpendicular line
											Vector3 pos1=AiBall[i].position+Bperpendiclar*(diameter/2);
											Vector3 pos2=AiBall[i].position+-Bperpendiclar*(diameter/2);
											if(angle2b+angle2b<threesixty &&Physics.Raycast(pos1,-dirB, out ballChecks1, 100) && ballChecks1.collider.tag=="Hole"){
												if(Physics.Raycast(pos2,-dirB, out ball2Checks2, 100) && ball2Checks2.collider.tag=="Hole"){
													AIEmpty.position=AiBall[k].position;
													Vector3 Kperpendiclar = Vector3.Cross(direction1,AIEmpty.up).normalized;
													pos1=AiBall[k].position+Kperpendiclar*(diameter/2);
													pos2=AiBall[k].position+-Kperpendiclar*(diameter/2);
													Vector3 backSenario=(AiBall[i].position+dirB*diameter-AiBall[k].position).normalized;
													
													if(!Physics.Raycast(pos1,direction1, out ballChecks1,(posOff-AiBall[k].position).magnitude)){ //if there is no ball in pathway from i to backpoint
														if(!Physics.Raycast(pos2,direction1, out ball2Checks2,(posOff-AiBall[k].position).magnitude)){
															
															AIEmpty.position=transform.position;
															Vector3 Aperpendiclar = Vector3.Cross(direction2,AIEmpty.up).normalized;
															pos1=transform.position+Aperpendiclar*(diameter/2);
															pos2=transform.position+-Aperpendiclar*(diameter/2);
															if(!Physics.Raycast(pos1,direction2, out ballChecks1,(AiBall[k].position+-direction1*diameter-transform.position).magnitude)){ //if there is no ball in pathway from backpoint to hole
																if(!Physics.Raycast(pos2,direction2, out ball2Checks2,(AiBall[k].position+-direction1*diameter-transform.position).magnitude)){
																	doublecut=true;
																	reflactionShot=false;  //this is to prevent from execution reflaction or else code will flood
																	stickdir=dirforblock2;
																	Vector3 direc= (Holes[j].position - AiBall[k].position).normalized;
																	force=(int)SetSpeed(Holes[j].position,AiBall[i].position,direc,1);
																	holeSelected=Holes[j];
																	Vector3 pos=AiBall[k].position+-direc*(diameter/2);
																	Vector3 dirk= (pos-AiBall[i].position).normalized;
																	float ang1=Vector3.Angle(direc,dirk)*Mathf.Deg2Rad;
																	force=(int)SetSpeed(pos,AiBall[i].position,dirk,force/Mathf.Cos(ang1));
																	holeSelected=Holes[j];
																	Vector3 posb=AiBall[i].position+-dirk*(diameter)/2;
																	float ang2=Vector3.Angle(dirk,stickdir)*Mathf.Deg2Rad;
																	force=(int)SetSpeed(posb,transform.position,stickdir,force/Mathf.Cos(ang2));
																	holeSelected=Holes[j];
																	
																	shot=true;
																	SetStickDirection(stickdir);
																	reflactionShot=false;
																	// Ends all three loops after the first accepted
																	// combination.
																	i=k=AiBall.Length-1;
																	j=Holes.Length;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// Bank search with the same geometry as the unassigned version; it does not record
				// selectedObject.
				if(reflactionShot==true){
					for(int k=0; k<=AiBall.Length-2; k++){ //some times ball are behind but the cue is perpendicular to both two
						if(AIBall[k].active==true){
							for (int j=0;j<=Holes.Length-1;j++) {
								RaycastHit hit;
								Vector3 dir2 = (AiBall[k].position - Holes[j].position).normalized;
								if(Physics.Raycast(AiBall[k].position,dir2,out hit,Mathf.Infinity) && hit.collider.tag=="board"){
									Vector3 boardpos = AiBall[k].position + dir2*(hit.distance-diameter/2);
									Vector3 direction =(boardpos+hit.normal*1-boardpos).normalized;
									Vector3 towardreflactor=Vector3.Reflect(AiBall[k].position,direction); // this value is not used, it is only to find out 
									float ang1=Vector3.Angle(-dir2,direction);
									float ang2=Vector3.Angle((transform.position-boardpos).normalized,direction);
									if(!(Mathf.Abs(ang1-ang2)>1)){
										Vector3 dir3=Vector3.Cross(-dir2,(AiBall[k].position+Vector3.up*1-AiBall[k].position).normalized);
										Vector3 posdir1=Holes[j].position+dir3*(diameter/2+accuracy);
										Vector3 posdir2=Holes[j].position+-dir3*(diameter/2+accuracy);
										RaycastHit hit1, hit2; // check the ball is on the pathway from ball to hole(line to hole)
										if(Physics.Raycast(posdir1,dir2,out hit1,Mathf.Infinity) && hit1.collider.tag=="board" && Physics.Raycast(posdir2,dir2,out hit2,Mathf.Infinity) && hit2.collider.tag=="board"){
											Vector3 Cdir2=Vector3.Cross((boardpos-transform.position).normalized,(transform.position+Vector3.up*1-transform.position).normalized);
											Vector3 Cpara1=transform.position+Cdir2*(diameter/2+accuracy);
											Vector3 Cpara2=transform.position+-Cdir2*(diameter/2+accuracy);
											if(Physics.Raycast(Cpara1,(boardpos-transform.position).normalized,out hit1,Mathf.Infinity) && hit1.collider.tag=="board" ){
												if(Physics.Raycast(Cpara2,(boardpos-transform.position).normalized,out hit2,Mathf.Infinity) && hit2.collider.tag=="board" ){
													stickdir=(boardpos-transform.position).normalized;
													force=(int)SetSpeed(Holes[j].position,AiBall[k].position,-dir2,1);
													force=(int)SetSpeed(boardpos,transform.position,stickdir,force);
													holeSelected=Holes[j];
													shot=true;
													SetStickDirection(stickdir);
													k=AiBall.Length-1;
													j=Holes.Length;
													reflactionPlayed=true;															
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Fallbacks when no shot was set: first a kick search over AiBall[0..6], then
			// ReBounceShot, then a plain hit with a path check, then one without.
			if (shot==false&&difficulty>=1) {
				bool delayFlag=false;
				// Reads AiBall indices 0..6 directly, so AiBall needs at least seven entries.
				for (int i =0;i<=6;i++) {
					if(AiBall[i].active==true && AiBall[i].name !="8"){ //None 8-ball on table
						AIEmpty.position=transform.position;
						Vector3 dir2 =(AiBall[i].position-transform.position).normalized;
						for(int j=0;j<=5;j++) {
							Vector3 dir = (Holes[j].position - AiBall[i].position).normalized;
							RaycastHit BchlethitOnHole;
							refBackPosition1=AiBall[i].position+-dir*diameter; //this also almost same as posb
							Vector3 pos= Vector3.zero;
							Vector3 direc= Vector3.zero;
							if(Physics.Raycast(AiBall[i].position,-dir,out BchlethitOnHole, Mathf.Infinity) && BchlethitOnHole.collider.tag=="board"){	
								// Requires more than two diameters between the ball and the
								// cushion behind it, since the ghost point already takes one.
								if(BchlethitOnHole.distance > diameter*2){
									GameObject go1=null;
									RaycastHit[] hit1s;
									hit1s= Physics.RaycastAll(transform.position, -BchlethitOnHole.normal, 100F,baseLayer);
									GameObject board1=null;
									float dist1=0;
									Vector3 pont1=new Vector3();
									// Setting k to the last index stops at the first board hit.
									for (int k = 0; k < hit1s.Length; k++) {
										if (hit1s[k].collider.tag=="board") {
											board1 = hit1s[k].collider.gameObject;
											dist1=hit1s[k].distance;
											pont1=hit1s[k].point;
											k=hit1s.Length-1;
										}
									}
									Vector3 posD1 =pont1+-BchlethitOnHole.normal*(dist1); //point on the wall that i have to aim
									// direction1 runs from the mirror point to the ghost point;
									// where it crosses the wall is the kick's landing point.
									Vector3 direction1=(refBackPosition1-posD1).normalized;
									RaycastHit casthit;	
									float ang = Vector3.Angle(direction1, dir);
									
									// Also rejects kicks whose return line turns more than 90
									// degrees from the hole line.
									if(Physics.Raycast(refBackPosition1,-direction1, out casthit, Mathf.Infinity) && casthit.collider.tag=="board" && !(ang>90)){
										
										Vector3 dir3t =(casthit.point+direction1*diameter/2-transform.position).normalized;
										direc=Vector3.Cross(dir3t,Vector3.up);
										pos=transform.position+direc*diameter/2;
										
										RaycastHit ctemp; //whether im blocking on the way to hole 
										if(Physics.Raycast(pos,dir3t, out ctemp, Mathf.Infinity) && ctemp.collider.tag=="board"){
											direc=Vector3.Cross(dir3t,-Vector3.up);
											pos=transform.position+direc*diameter/2;
											if(Physics.Raycast(pos,dir3t, out ctemp, Mathf.Infinity) && ctemp.collider.tag=="board"){ 
												direc=Vector3.Cross(-direction1,Vector3.up); //to find points on circumference parallel
												pos=AiBall[i].position+direc*diameter/2; 
												if(Physics.Raycast(pos,-direction1, out ctemp, Mathf.Infinity) && ctemp.collider.tag=="board"){
													pos=AiBall[i].position+-direc*diameter/2;
													// Here the forward ray from the target's edge must
													// reach a Hole, so the return line has to lead into
													// a hole.
													if(Physics.Raycast(pos,-direction1, out ctemp, Mathf.Infinity) && ctemp.collider.tag=="board" && Physics.Raycast(pos,direction1, out ctemp, Mathf.Infinity) && ctemp.collider.tag=="Hole"  ){ //for obstacles
														pos=AiBall[i].position+-direc*diameter/2; //to get the same one again (point to hole path not hit any ball)
														if(Physics.Raycast(pos,direction1, out ctemp, Mathf.Infinity) && ctemp.collider.tag=="Hole"){
															
															delayFlag=true;
															dir2 =dir3t;
															stickdir=dir2;
															force =(int)SetSpeed(AiBall[i].position,Holes[j].position,stickdir,1);
															Vector3 dd1 =casthit.point+direction1*diameter/2;
															force =(int)SetSpeed(refBackPosition1,dd1,stickdir,force);
															// Stores 70 percent of force instead of the value
															// SetSpeed wrote.
															speedToGo=force*0.7f; //energy loss constant?
															holeSelected=Holes[j];
															SetStickDirection(stickdir);
															AIBall[1].SendMessage("Emitstar");
															selectedObject=AiBall[i].transform.name;
															i=6;
															reflactionSelected=true;
															
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				
				// Runs only when no kick was found.
				if(delayFlag==false ){
					bool  saftyCheck=false; //sure that target ball is accessible
					// ReBounceShot sets its own aim when it returns true; the plain-hit loop
					// inside runs only when it returns false.
					if(!ReBounceShot()){ //when we need to find a re-bounce shot

						for (int i=0;i<=AiBall.Length-2;i++) {
							if(AIBall[i].active==true && AIBall[i].transform.name !="8") {
								// When OnBoudryTouchShot returns true for an eligible ball, the
								// loop stops with saftyCheck set and no aim chosen here.
								if(!gamec.OnBoudryTouchShot(AiBall[i])){

									AIEmpty.position=transform.position;
									Vector3 dir =(AiBall[i].position-transform.position).normalized;
									// Ghost point one diameter short of the ball on the line from
									// this ball; both widened side rays must be clear up to it.
									Vector3 backBallPos=AiBall[i].position+-dir*diameter;
									float backballDistance=(backBallPos-transform.position).magnitude;
									Vector3 cross = Vector3.Cross(dir, AIEmpty.up).normalized;
									Vector3 positionForward =transform.position+cross*(diameter/2+accuracy);
									Vector3 positionBack =transform.position+-cross*(diameter/2+accuracy);
									RaycastHit ctemp; //check rblocking of the ball on the way to the ball t
									RaycastHit ctemp1;
									if(!Physics.Raycast(positionForward,dir, out ctemp, backballDistance)){
										if(!Physics.Raycast(positionBack,dir, out ctemp1, backballDistance)){
											saftyCheck=true;
											stickdir=dir;
											// Target speed 3: a ball 6 away gives
											// (6+sqrt(36+576))*3/8 = 30.7*3/8, about 11.5,
											// truncated to 11; difficulty 2 and below then clamp
											// it to 20.
											force=(int)SetSpeed(AiBall[i].position,transform.position,stickdir,3); //just simple shot nothing complicated(safty bounce)
											SetStickDirection(stickdir);
											i=AiBall.Length-1;
											if(difficulty<=2)force=20;
										}
									}
								}
								else{
									saftyCheck=true;
									i=AiBall.Length-1;
								}
							}
						}

					}	
					
					// Runs whenever saftyCheck is still false: aims at the first active ball not
					// named 8, with no path check.
					if(saftyCheck==false){ // I and cue is on the same stage. We need safty shot

						for (int k =0;k<=AiBall.Length-2;k++) {
							if(AIBall[k].active==true && AIBall[k].name !="8") {
								AIEmpty.position=transform.position;
								Vector3 dir =(AiBall[k].position-transform.position).normalized;
								Vector3 backBallPos=AiBall[k].position+-dir*diameter;
								float backballDistance=(backBallPos-transform.position).magnitude;
								Vector3 cross = Vector3.Cross(dir, AIEmpty.up).normalized;
								Vector3 positionForward =transform.position+cross*(diameter/2+accuracy);
								Vector3 positionBack =transform.position+-cross*(diameter/2+accuracy);
								RaycastHit ctemp; //check blocking of the ball on the way to the ball t
								RaycastHit ctemp1;
								force=(int)SetSpeed(AiBall[k].position,transform.position,stickdir,3); // simple shot from inside to ball for safty
								saftyCheck=false;
								stickdir=dir;
								SetStickDirection(stickdir);
								k=AiBall.Length-1;
								if(difficulty<=2)force=20;
							}
						}
					}
				}
			}
		}
		
	}
	/// <summary>
	/// Poses the AIStick transform for StickDir. It centres the stick on this ball, turns it about
	/// world y so its forward points opposite StickDir, moves it 1 unit along that forward, raises
	/// it 1 unit and pitches it 17 degrees. It then gives sickmove a target 1 unit further along
	/// the new forward and sets stickMove true and forceapply false.
	/// </summary>
	public  void  SetStickDirection (Vector3  StickDir ){
		AIStick.position=transform.position;
		// Zeroing the x angle removes any earlier pitch, so the yaw measured next stays in the
		// horizontal plane.
		AIStick.eulerAngles=new Vector3(0,AIStick.eulerAngles.y,AIStick.eulerAngles.z);
		Vector3 tPoint=transform.position+-StickDir*1;
		Vector3 dir = tPoint-transform.position;
		
		// Vector3.Angle is never negative, so the sign of the cross product's y picks the turn
		// direction.
		if(Vector3.Cross(AIStick.forward, dir).y>0) AIStick.Rotate(0,Vector3.Angle(AIStick.forward, dir),0);
		else AIStick.Rotate(0,-Vector3.Angle(AIStick.forward, dir),0);
		
		AIStick.position=AIStick.position+AIStick.forward*1;
		float height=(AIStick.position+ Vector3.up*1).y; //1is height of the ball
		Vector3 Height = AIStick.position;
		Height.y=height;
		// The y set here is the stick's own y plus 1.
		Vector3 HeightPosition = AIStick.position = Height;
		// Rotate works in local space by default, so this pitches the stick about its own x axis.
		AIStick.Rotate(-17,0,0); //17 is a constant
		
		sickmove.targetPosition=AIStick.position+AIStick.forward*1;
		sickmove.stickMove=true;
		sickmove.forceapply=false;
	}
	
	/// <summary>
	/// Returns the stroke strength to cover the distance d from currentPosition to target and still
	/// have targetSpeed v left. With mass 0.5, z = d and y = sqrt(d*d + 64*v*v), and the result is
	/// (z+y)*3/8 truncated to int. For d 6 and v 1 that is 6; feeding 6 into a second leg of 8
	/// gives (8+48.7)*3/8, about 21.
	/// </summary>
	public float SetSpeed (Vector3  target ,Vector3  currentPosition , Vector3  stickdir ,float  targetSpeed ){
		float requiredDistance = (target-currentPosition).magnitude;
		float targetspeed=targetSpeed*targetSpeed;
		float Force = 4;
		float mass=0.5f;
		float z=2*mass*requiredDistance;
		float y=Mathf.Sqrt(4*mass*mass*requiredDistance*requiredDistance+(64*targetspeed));
		// Truncation to int happens before the return, so chained calls pass on whole numbers; the
		// method also overwrites force and speedToGo.
		force=(int)((z+y)/8*3);
		speedToGo=force;
		return force;
	}
	/// <summary>
	/// Kick search for the assigned side, tried before the plain-hit fallback. For each ball except
	/// the last entry and the 8, and each hole 0..5, it mirrors this ball across the cushion behind
	/// the target and finds where the line from that mirror point to the ghost point meets the
	/// cushion. It then checks both edges of this ball, both edges of the target and the line into
	/// the hole. The first success sets the aim, strength, hole, target name and
	/// reflactionSelected, poses the stick and returns true; otherwise it returns false.
	/// </summary>
	public bool  ReBounceShot (){
		bool goodFinderr = false; 
		for(int i=0;i<=AiBall.Length-2;i++){
			if(AiBall[i].active == true && AiBall[i].transform.name != "8"){
				for(int j=0; j<=5; j++){
					Vector3 dirA = (Holes[j].position - AiBall[i].position).normalized;
					RaycastHit B;
					B =new RaycastHit();
					float distBtoPA=0;
					refBackPosition1=AiBall[i].position+-dirA*diameter; //this value is for validading that back postion again in 
					Vector3 pos= Vector3.zero;
					Vector3 direc= Vector3.zero;
					// The cushion behind the ball must be more than two diameters away.
					if(Physics.Raycast(AiBall[i].position,-dirA,out B, Mathf.Infinity) && B.collider.tag=="board" && B.distance > diameter*2){
						GameObject go1=null;
						RaycastHit[] hit1s;
						// Measures the distance from this ball to the same cushion, cast against
						// its normal on baseLayer.
						hit1s= Physics.RaycastAll(transform.position, -B.normal, 100F,baseLayer);
						GameObject board1=null;
						Vector3 pont1=new Vector3();
						for (int k = 0; k < hit1s.Length; k++) {
							if (hit1s[k].collider.tag=="board") {
								board1 = hit1s[k].collider.gameObject;
								distBtoPA=hit1s[k].distance;
								pont1=hit1s[k].point;
								k=hit1s.Length-1;
							}
						}
						Vector3 posD1 =pont1+-B.normal*(distBtoPA); //surface point joining edge of the wall and the board
						Vector3 directionB1=(refBackPosition1-posD1).normalized; //direction from ball to surface point
						RaycastHit Targ;	
						// The landing point must lie on the same cushion, matched by collider
						// name, as the one found behind the ball.
						if(Physics.Raycast(refBackPosition1,-directionB1, out Targ, Mathf.Infinity) && Targ.collider.tag=="board" && B.collider.name == Targ.collider.name){ //check ball is seeing the backward point without to be blocked
							Vector3 Fupto =(Targ.point+directionB1*diameter/2-transform.position).normalized; //last point in the pathway
							direc=Vector3.Cross(Fupto,Vector3.up); //to find points on circumference of the cue ball parallel to last point in the way
							pos=transform.position+direc*diameter/2;    // is blocked by the wall on left
							
							RaycastHit lasterCheck;
							if(Physics.Raycast(pos,Fupto, out lasterCheck, Mathf.Infinity) && lasterCheck.collider.tag=="board" && B.collider.name == Targ.collider.name){ //cue to final destination blocking
								direc=Vector3.Cross(Fupto,-Vector3.up);
								pos=transform.position+direc*diameter/2; //is  blocked by the wall on right
								if(Physics.Raycast(pos,Fupto, out lasterCheck, Mathf.Infinity) && lasterCheck.collider.tag=="board" && B.collider.name == Targ.collider.name){ 
									direc=Vector3.Cross(-directionB1,-Vector3.up);
									pos=AiBall[i].position+direc*diameter/2;//is ball is blocking the way
									if(Physics.Raycast(pos,-directionB1, out lasterCheck, Mathf.Infinity) && lasterCheck.collider.tag=="board" && B.collider.name == Targ.collider.name){
										pos=AiBall[i].position+-direc*diameter/2;//is  blocked by the wall on right
										// The forward ray from the target's far edge must reach a
										// Hole, so the return line leads into the hole.
										if(Physics.Raycast(pos,-directionB1, out lasterCheck, Mathf.Infinity) && lasterCheck.collider.tag=="board" && B.collider.name == Targ.collider.name && Physics.Raycast(pos,directionB1, out lasterCheck, Mathf.Infinity) && lasterCheck.collider.tag=="Hole" ){ //whether the ball can hit the surface
											pos=AiBall[i].position+-direc*diameter/2;
											if(Physics.Raycast(pos,directionB1, out lasterCheck, Mathf.Infinity) && lasterCheck.collider.tag=="Hole"){
												stickdir=Fupto;
												force =(int)SetSpeed(AiBall[i].position,Holes[j].position,stickdir,1);	
												Vector3 nFupto =Targ.point+directionB1*diameter/2; //Now last point to the final point
												// Speed chain: target to hole at speed 1, then ghost
												// point to landing point carrying that speed.
												force =(int)SetSpeed(refBackPosition1,nFupto,stickdir,force);
												speedToGo=force;
												holeSelected=Holes[j];
												SetStickDirection(stickdir);
												selectedObject=AiBall[i].transform.name;	
												// Setting i to its last index together with the
												// break ends both loops.
												i=AiBall.Length-1;									
												reflactionSelected=true;
												goodFinderr = true;
												break;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return goodFinderr;		
	}
}
