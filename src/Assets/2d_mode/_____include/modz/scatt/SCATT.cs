using UnityEngine;

/// <summary>
/// Unity saves and shows this class's fields in the Inspector. Most values are rebuilt by generate.
/// </summary>
[System.Serializable]
public class SCATT{

	
   public float duration; //na koliko sekundi?
   public int frames_overall; //ukupan broj frameova za trajanje (duration * fps)
   
   /// <summary>
   /// With fps fixed at 1, frame counts equal whole seconds, e.g. duration 7.9 gives 7 frames.
   /// </summary>
   private float fps = 1.0f; //broj frameova po pprox. sekundi.
   public float play_speed; 
   public float play_time;  
   
   public float variation = 0.3f; //varijacija u kretnji pozicije, kada jednom generira x i y 
   
   public bool generated = false; //tip baki. koristi se da bi se znalo je li boom generiran ili nije RIP 
   
   public AnimationCurve x; //krivulje za x i y osi, po kojima se izvodi pomak, rotacija 
   public AnimationCurve y; //krivulje za x i y osi, po kojima se izvodi pomak, rotacija 
   public AnimationCurve n; //krivulja za neurose. to su kaki kratki prebrzi pokreti
   public AnimationCurve v; //krivulja za zvuk.. 
    
    public float play_position; //stream up, ali za ovaj file. govori gdje se nalazi streamer sad  
   
   	private float[] nchunk;
   	
   // disable in release version   
   public bool debug = true;
   
 
 public virtual void generate(bool gen_neurois){
 
	
	// If this is false, the curve n from an earlier call is kept, and it must already exist before
	// generateCurves runs.
	if(gen_neurois){
		
	Dbg("generating new neurosis curve");
	
	//pregenerirana krivulja za neurose 
    nchunk = new float[]{ 
    				0.5f,
    				0.33f,
    				0.13f,
    				0.23f,
    				0.3f
    				};
	
	// The curve starts at full strength, 1.0 at frame 0, so the first chunk key at frame 0 does
	// not replace it.
	n = new AnimationCurve(new Keyframe(0.0f,1.0f));

	int frames_total = (int)(duration * fps);
	
	frames_overall = frames_total;
	
	var chunks = nchunk.Length; 
	
	// Integer division: 12 frames gives keys every 2 frames. Under 5 frames, every chunk key falls
	// on frame 0.
	var chunk_to_frame = frames_total / chunks;
	
	for(var c = 0; c < chunks; c++){
		var frame = chunk_to_frame*(c+0);
		
		n.AddKey(frame, nchunk[c]);
		}
		
	n.AddKey(frames_total,0.7f);

	}
	
	Dbg("new curve without neurosis settings");
	generateCurves(); 
	
	Dbg("generation DONE!");
	
 }

 public virtual void generateWithStrength(bool gen_neurois, float str){
 
	
	if(gen_neurois){
		
	Dbg("generating new neurosis curve ");
	
	//pregenerirana krivulja za neurose 
	float[] nchunk1; 
	float[] nchunk2;
	
	nchunk2 = new float[]{ 
    				0.5f,
    				0.33f,
    				0.13f,
    				0.23f,
    				0.3f
    				};
	nchunk1 = new float[]{ 
    				0.4f,
    				0.2f,
    				0.1f,
    				0.17f,
    				0.27f
    				};
	
	// Lerp clamps str to 0..1. At 0 this gives the same values as generate, at 1 it gives nchunk1.
	// For example, str 0.5 gives 0.45 for chunk 0.
	nchunk = new float[5];
    				
    				nchunk[0] = Mathf.Lerp(nchunk2[0],nchunk1[0],str);
    				nchunk[1] = Mathf.Lerp(nchunk2[1],nchunk1[1],str);
    				nchunk[2] = Mathf.Lerp(nchunk2[2],nchunk1[2],str);
    				nchunk[3] = Mathf.Lerp(nchunk2[3],nchunk1[3],str);
    				nchunk[4] = Mathf.Lerp(nchunk2[4],nchunk1[4],str);
    				
	n = new AnimationCurve(new Keyframe(0.0f,1.0f));

	int frames_total = (int)(duration * fps);
	
	frames_overall = frames_total;
	
	var chunks = nchunk.Length; 
	
	var chunk_to_frame = frames_total / chunks;
	
	for(var c = 0; c < chunks; c++){
		var frame = chunk_to_frame*(c+0);
		
		n.AddKey(frame, nchunk[c]);
		}
		
	n.AddKey(frames_total,0.7f);

	}
	
	Dbg("new curve without neurosis settings");
	generateCurves(); 
	
	Dbg("generation DONE!");
	
 }
 
 
public virtual void generateCurves(){
	
	int frames_total = (int)(duration * fps);
	var iterations = frames_total; 
	
	x = new AnimationCurve(new Keyframe(0.0f,getRand())); //fading in... less, in fact beggining fade out and end in... 
	y = new AnimationCurve(new Keyframe(0.0f,getRand())); //fading in... less, in fact beggining fade out and end in... 

	Dbg("generating curves for " + frames_total + " frames and " + iterations + " keys"); 
	
	for(var c = 0; c < iterations; c++){
		// frame / frames_total reduces to c, so n is sampled at the same frame units it was keyed
		// in. For example, 10 frames and c=3 gives 30/10 = 3.
		float frame = iterations*(c+0);
		
		//instead of using time 0.0-1.0, use frame/frames_total
		
		var zime = frame / frames_total;
		
		//also, samo da kontrolira intenzitet totalni curve-a 
		var neurosis_val = n.Evaluate(zime); 
		
		// Offsets stay within ±variation, scaled down by the neurosis strength at that frame.
		var rand_x = getRand()*neurosis_val;

		var rand_y = getRand()*neurosis_val;
		
		x.AddKey(c, rand_x);
		y.AddKey(c, rand_y);
		}
	
	x.AddKey(frames_total, getRand());
	y.AddKey(frames_total, getRand()); 
}
	
public virtual float getRand(){
 // The float overload of Range can return either end value.
 return Random.Range(-variation, variation); 
 } 
 
public virtual void generateExpert(){
 
 }
 
 
public virtual void Dbg(string str){ 
	if(debug==true){ 
	Debug.Log("<color=red>SCATT: </color>" + str);	 
 	}
}
 
}
