using UnityEngine;

public class Tesla : MonoBehaviour 
{
	public Transform[]		explosion;			//번개 이펙트
	public Vector3 			target;				//타겟 포지션
	public int 	   			sectionsPerBranch;	//지그재그 간격 갯수
	public LineRenderer 	lineRenderer;		//라인 그리는데 필요한 오브젝트 변수
	public float			timeCount;			//번개가 치기위한 시간
	public float 			offset;				//이펙트 텍스쳐 옵셋값
	public float 			life;				//라이프
	public float 			dLife;				//알파값으로 treat할 변수
	public float 			lightningFrequency;	//번개 주파수
	public float 			lightningWidth;		//번개 두께
	public float			lightningCurve;		//번개 곡선율
	public float			lightningBoltJitter;//번개 뻗어나감 jitter
	public float			speedOffset;		//번개가 치는 속도
	public Color			color;				//색깔
	public float 			lifeAfterOff;
	
	#region 불태우냥
	public Transform		gun;
	#endregion

	[HideInInspector]
	public Transform		tTarget;			//타겟 이펙트
	

	void Update ()
	{  
		#region 불태우냥
		if(tTarget)
		{
			target = tTarget.position;
		}
		#endregion

		timeCount += Time.deltaTime;

		// The bolt is rebuilt lightningFrequency times per second. Example: 20 gives a new shape
		// every 0.05 seconds.
		if(timeCount >= 1f / lightningFrequency)//위상 주기계산
		{
			if(!lineRenderer.enabled) lineRenderer.enabled = true;

			timeCount = 0;

			Vector3 vMove = Vector3.zero;
			
			#region 불대무냥
			if(gun)
			{
				// Step between points. The bolt starts at gun when set, otherwise at this object.
				vMove = (target - gun.transform.position) / sectionsPerBranch;
			}
			else
			{
				vMove = (target - transform.position) /sectionsPerBranch;//표시 할 섹션의 갯수로 나누어 지그재그 포지션을 구한다.
			}
			#endregion

			// Holds sectionsPerBranch points, the first the start and the last the target; the
			// line renderer needs at least this many positions.
			Vector3[] firePosition = new Vector3[sectionsPerBranch];//시작 포지션
			
			for(int i = 1; i < firePosition.Length - 1; i++) //lineRenderer start 포지션 과 끝 타겟 포지션 어레이 제외
			{
				#region 불대무냥
				if(gun)
				{
					firePosition[i] = gun.transform.position + (vMove * i);//중간 점들
				}
				else
				{
					firePosition[i] = transform.position + (vMove * i);//중간 점들
				}
				#endregion
			}

			#region 불대무냥
			if(gun)
			{
				lineRenderer.SetPosition(0, gun.transform.position);		//라인의 시작 0 ,내 위치랑 동일
			}
			else
			{
				lineRenderer.SetPosition(0, transform.position);		//라인의 시작 0 ,내 위치랑 동일
			}
			#endregion

			lineRenderer.SetPosition(firePosition.Length - 1, target);  //target
			lineRenderer.SetWidth(lightningWidth, lightningWidth);      //라인의 넓이
			
			for(int i = 1; i < sectionsPerBranch - 1; i++)
			{
				// Bends the middle points along half a sine wave, zero near the ends and
				// lightningCurve at the middle. Example: 10 sections, i = 5 gives sin(pi/2) = 1.
				float fShift = lightningCurve * Mathf.Sin(Mathf.PI * (i * 180) / sectionsPerBranch / 180);

				lineRenderer.SetPosition(i,AddVectorJitter(firePosition[i], lightningBoltJitter, fShift));					            //구간마다 번개 혼란 효과를 더한다
			
			}
		}
		// The texture scrolls every frame, not only when the bolt is rebuilt.
		offset -= Time.deltaTime * speedOffset;
		lineRenderer.material.SetTextureOffset("_MainTex", new Vector2(offset,0));				

		// The integer Random.Range excludes its maximum, so the index stays inside explosion,
		// which must not be empty. An explosion spawns at the target every frame.
		int rnd = Random.Range(0, explosion.Length);
		Instantiate(explosion[rnd], target, transform.rotation);

		// dLife first rises to lifeAfterOff as a fade in, then life counts down, then dLife falls
		// to zero and the object is destroyed.
		if(life < 0)
		{
			dLife -= Time.deltaTime;

			if(dLife < 0)
				Destroy(gameObject);
			else
				lineRenderer.material.SetColor("_TintColor", new Color(color.r, color.g, color.b, dLife / lifeAfterOff) );

		} else if (dLife < lifeAfterOff)
		{
			dLife += Time.deltaTime;
			lineRenderer.material.SetColor("_TintColor", new Color(color.r, color.g, color.b, dLife / lifeAfterOff) );			
		} else
			life -= Time.deltaTime;
	}
    //Jitter 라인 뻗히기 함수
	public Vector3 AddVectorJitter(Vector3 vector, float jitter, float shift)
	{	
		// Random offset of up to jitter on each axis, then shift lifts the point to form the
		// curve.
		vector += (Vector3.left * Random.Range(-jitter, jitter));
		vector += (Vector3.up * Random.Range(-jitter, jitter));
		vector += (Vector3.forward * Random.Range(-jitter, jitter));
		vector += (Vector3.up * shift);

		return vector;
	}
}
