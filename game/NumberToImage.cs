/*
 * Turns integers into rows of digit images: each number is split into per-digit indices, mapped to
 * textures or sprites, and a NumberScript instance is created per image and placed along x. The
 * Solution and Score/Results builders store their instances in m_movingNumbers, which the
 * positioning methods and Remove then move or destroy, so a builder must run before those are
 * called. EquationToImage lays out first number, operator, second number and a closing operator
 * image without keeping them. On the results screen, Start and Update draw the fly, golden-fly and
 * counting-up score tallies.
 */
using UnityEngine;

public class NumberToImage : MonoBehaviour 
{
	/// <summary>
	/// Indexed directly by digit value 0–9, so it needs at least ten entries.
	/// </summary>
	public Texture[] m_atxNumbers;
	public Sprite[] m_aspNumbers;
	/// <summary>
	/// Indexed by the operator code passed to EquationToImage; entry 0 is also appended at the end
	/// of every equation.
	/// </summary>
	public Texture[] m_atxOperators;
	public NumberScript m_numPrefab;
	/// <summary>
	/// Instances from the most recent SolutionToImage, SolutionToImageFly, ScoreToImage or
	/// ResultsToImage call; each call replaces the array.
	/// </summary>
	public NumberScript[] m_movingNumbers;
	public bool m_bResultsScreenHandler;
	public float m_fResultsTallyTimer;
	public float m_fEquationStart = 0.5f;
	public float m_fEquationOffset = 0.1f;
	public float m_fScoreOffset = 0.025f;

    /// <summary>
    /// Set by EquationToImage to how many of its operator, second-number and closing images sit at
    /// x of 0.5 or more.
    /// </summary>
    public int m_nNumImages;
	public AudioClip m_resultBGM;

	GlobalData gData = GlobalData.GetGlobalData();

	// Use this for initialization
	void Start () 
	{
		// Only the results-screen instance swaps the music and draws the fly and golden-fly
		// tallies; both are drawn once here, while the score counts up in Update.
		if(m_bResultsScreenHandler)
		{
			AudioSource audioSource = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioSource>();
			audioSource.Stop();
			audioSource.loop = false;
			audioSource.clip = m_resultBGM;
			audioSource.Play();

			GameObject anchor = GameObject.FindGameObjectWithTag("Tally_Fly_Anchor");
			ResultsToImage(gData.m_nTotalCorrect, anchor.transform.position, "Tally_Fly");

			anchor = GameObject.FindGameObjectWithTag("Tally_Golden_Anchor");
			ResultsToImage(gData.m_nTotalGoldenFlies, anchor.transform.position, "Tally_Golden");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_bResultsScreenHandler && m_fResultsTallyTimer < 1.0f)
		{
			// Grows by 0.33 per second, so the tally takes about 3 seconds to reach 1.
			m_fResultsTallyTimer += Time.deltaTime * 0.33f;

			// Clamping to exactly 1 makes the last frame show the full score and stops further
			// updates, since the block runs only while the timer is below 1.
			if(m_fResultsTallyTimer > 1.0f)
			{
				m_fResultsTallyTimer = 1.0f;
			}

			GlobalData data = GlobalData.GetGlobalData();
			GameObject anchor = GameObject.FindGameObjectWithTag("Tally_Score_Anchor");
			// ResultsToImage first destroys the digits tagged "Tally_Score", so redrawing every
			// frame does not stack images. With a score of 300 and the timer at 0.5, 150 is shown.
			ResultsToImage((int)(data.m_nScore * m_fResultsTallyTimer), anchor.transform.position, "Tally_Score");
		}
	}

	public void UpdatePosition(Vector3 v3Position, bool bRightSide)
	{
		if(m_movingNumbers == null)
			return;

		float addition = 0;

		if(bRightSide == false)
		{
			addition = 0.18f;
		}

		float position = transform.position.x + m_fEquationStart + addition;
		// Shifts left by half the row width to centre it; with three digits and the defaults, the
		// digits land at x+0.35, x+0.45 and x+0.55 on the right side, each 0.18 further right
		// otherwise.
		position -= m_movingNumbers.Length / 2.0f * m_fEquationOffset;
		
		for(int i = 0; i < m_movingNumbers.Length; i++)
		{
			m_movingNumbers[i].transform.position = new Vector3(position + m_fEquationOffset * i, transform.position.y, transform.position.z);
		}
	}
	
	public void UpdatePositionFly(Vector3 v3Position, bool bRightSide, float scalar)
	{
		if(m_movingNumbers == null)
			return;

		float addition = 0;

		if(bRightSide == false)
		{
			addition = GlobalData.GetGlobalData().m_fResolutionAdjustedOffset;
		}

		// Same centring as UpdatePosition, but based on the given position and using the
		// resolution-adjusted offset for the left side.
		float position = v3Position.x + m_fEquationStart + addition;
		position -= m_movingNumbers.Length / 2.0f * m_fEquationOffset;
		
		for(int i = 0; i < m_movingNumbers.Length; i++)
		{
			m_movingNumbers[i].transform.position = new Vector3(position + m_fEquationOffset * i, v3Position.y, v3Position.z);
		}
	}

	/// <summary>
	/// Moves this object and every digit by the same delta, keeping their layout.
	/// </summary>
	public void GoToEquation(Vector3 update)
	{
		Vector3 position = transform.position;
		transform.position = new Vector3(position.x + update.x, position.y + update.y, position.z + update.z);

		for(int i = 0; i < m_movingNumbers.Length; i++)
		{
			position = m_movingNumbers[i].transform.position;
			m_movingNumbers[i].transform.position = new Vector3(position.x + update.x, position.y + update.y, position.z + update.z);
		}
	}

	public void GoToEquationSetup()
	{
		float addtion = GlobalData.GetGlobalData().m_fResolutionAdjustedOffset;

		// Spreads the outer digits apart by the resolution offset: with two digits the first moves
		// left, with three the first moves left and the third right; other counts stay put.
		switch(m_movingNumbers.Length)
		{
		case 1:
			break; // do not change place since only one number
		case 2:
		{
			Vector3 pos = m_movingNumbers[0].transform.position;
			m_movingNumbers[0].transform.position = new Vector3(pos.x - addtion, pos.y, pos.z);
			break;
		}
		case 3:
		{
			Vector3 pos = m_movingNumbers[0].transform.position;
			Vector3 pos3 = m_movingNumbers[2].transform.position;
			m_movingNumbers[0].transform.position = new Vector3(pos.x - addtion, pos.y, pos.z);
			m_movingNumbers[2].transform.position = new Vector3(pos3.x + addtion, pos3.y, pos3.z);
			break;
		}
		default:
			break;
		}
	}

	public void AtEquation(Vector3 set)
	{
		float addtion = GlobalData.GetGlobalData().m_fResolutionAdjustedOffset;

		transform.position = set;
		float position = set.x + m_fEquationStart;
		// The step between digits widens to offset plus the resolution offset. Two digits with
		// offset 0.1 and resolution offset a: start is x+0.5-(0.1+a)+a = x+0.4, the second digit
		// x+0.5+a.
		position -= m_movingNumbers.Length / 2.0f * (m_fEquationOffset + addtion);
		position += addtion;
		
		for(int i = 0; i < m_movingNumbers.Length; i++)
		{
			m_movingNumbers[i].transform.position = new Vector3(position + (m_fEquationOffset + addtion) * i, set.y, set.z);
		}
	}
	
	public void SolutionToImage(int nNumber)
	{
		// For a negative number the index array has an extra sign slot, so the sprite array may be
		// larger than needed.
		int[] snNumImageIndex = GetNumImageIndex(nNumber);
		int nNumImages = ImageCount(snNumImageIndex);
		Sprite[] spEquation = new Sprite[nNumImages];
		int nPosition = 0;
		FinalNumImageSprite(ref nPosition, ref spEquation, snNumImageIndex);
		// Trims the count to the sprites actually written, so a negative number's sign slot
		// produces no instance.
		nNumImages = nPosition;

		// Display into system
		int nCurrentTex = 0;
		m_movingNumbers = new NumberScript[nNumImages];
		
		for(int i = 0; i < nNumImages; i++)
		{
			m_movingNumbers[i] = (NumberScript)Instantiate(m_numPrefab);
			// Grades 1 and 2 use GlobalData's scales; any other grade keeps the prefab's scale.
			if(GlobalData.GetGlobalData().m_nGrade == 1) 
			{
				m_movingNumbers[i].transform.localScale = gData.GetFirstGradeNumberScale();
			}
			if(GlobalData.GetGlobalData().m_nGrade == 2)
			{
				m_movingNumbers[i].transform.localScale = gData.GetSecondGradeNumberScale();
			}

			m_movingNumbers[i].ChangeImageSprite(spEquation[nCurrentTex]);
			m_movingNumbers[i].transform.position = 
				new Vector3(transform.position.x + m_fEquationOffset * nCurrentTex, 
				            transform.position.y, 
				            transform.position.z);
			nCurrentTex += 1;
		}
	}

	public void SolutionToImageFly(int nNumber, float scalar)
	{
		int[] snNumImageIndex = GetNumImageIndex(nNumber);
		int nNumImages = ImageCount(snNumImageIndex);
		Sprite[] spEquation = new Sprite[nNumImages];
		int nPosition = 0;
		FinalNumImageSprite(ref nPosition, ref spEquation, snNumImageIndex);
		nNumImages = nPosition;
		
		// Display into system
		int nCurrentTex = 0;
		m_movingNumbers = new NumberScript[nNumImages];
		
		for(int i = 0; i < nNumImages; i++)
		{
			m_movingNumbers[i] = (NumberScript)Instantiate(m_numPrefab);
			if(GlobalData.GetGlobalData().m_nGrade == 1)
			{
				m_movingNumbers[i].transform.localScale = gData.GetFirstGradeNumberScale();
			}
			if(GlobalData.GetGlobalData().m_nGrade == 2)
			{
				m_movingNumbers[i].transform.localScale = gData.GetSecondGradeNumberScale();
			}

			m_movingNumbers[i].ChangeImageSprite(spEquation[nCurrentTex]);
			// The only difference from SolutionToImage: spacing is multiplied by scalar, so 0.5
			// halves the gap.
			m_movingNumbers[i].transform.position = 
				new Vector3(transform.position.x + m_fEquationOffset * scalar * nCurrentTex, 
				            transform.position.y, 
				            transform.position.z);
			nCurrentTex += 1;
		}
	}

	public void ScoreToImage(int nNumber)
	{
		GameObject[] numbers = GameObject.FindGameObjectsWithTag("Score Number");
		for(int count = 0; count < numbers.Length; count++)
		{
			Destroy(numbers[count]);
		}

		int[] snNumImageIndex = GetNumImageIndex(nNumber);
		int nNumImages = ImageCount(snNumImageIndex);
		Texture[] txEquation = new Texture[nNumImages];
		int nPosition = 0;
		FinalScoreImage(ref nPosition, ref txEquation, snNumImageIndex);

		// Display into system
		float fStartPos = 1.0f - 0.0375f * nNumImages;
		int nCurrentTex = 0;
		m_movingNumbers = new NumberScript[nNumImages];
		
		for(int i = 0; i < nNumImages; i++)
		{
			m_movingNumbers[i] = (NumberScript)Instantiate(m_numPrefab);
			m_movingNumbers[i].ChangeImageGUI(txEquation[nCurrentTex]);
			m_movingNumbers[i].transform.position = 
				new Vector3(fStartPos + i * 0.0375f, transform.position.y, transform.position.z);
			m_movingNumbers[i].transform.localScale = new Vector3(0.05f, 0.075f, 1.0f);
			nCurrentTex += 1;
		}
	}

	public void ResultsToImage(int nNumber, Vector3 pos, string tag)
	{
		GameObject[] numbers = GameObject.FindGameObjectsWithTag(tag);
		for(int count = 0; count < numbers.Length; count++)
		{
			Destroy(numbers[count]);
		}
		
		int[] snNumImageIndex = GetNumImageIndex(nNumber);
		int nNumImages = ImageCount(snNumImageIndex);
		Texture[] txEquation = new Texture[nNumImages];
		int nPosition = 0;
		FinalScoreImage(ref nPosition, ref txEquation, snNumImageIndex);
		
		// Display into system
		int nCurrentTex = 0;
		m_movingNumbers = new NumberScript[nNumImages];
		
		for(int i = 0; i < nNumImages; i++)
		{
			m_movingNumbers[i] = (NumberScript)Instantiate(m_numPrefab);
			m_movingNumbers[i].ChangeImageGUI(txEquation[nCurrentTex]);
			// Tagging lets the next call with the same tag find and destroy these digits before
			// drawing.
			m_movingNumbers[i].tag = tag;
			m_movingNumbers[i].transform.position = 
				new Vector3(pos.x + i * 0.0375f, pos.y, pos.z);
			nCurrentTex += 1;
		}
	}
	
	public void EquationToImage(int nFirstNum, int nOperator, int nSecondNum)
	{
		GameObject[] numbers = GameObject.FindGameObjectsWithTag("Equation Number");

        for (int count = 0; count < numbers.Length; count++)
        {
            Destroy(numbers[count]);
        }

		int[] snFirstNumImageIndex = GetNumImageIndex(nFirstNum);
		int[] snSecondNumImageIndex = GetNumImageIndex(nSecondNum);
		int nEquationImages = 2;
		int nNumImagesFirstNum = ImageCount(snFirstNumImageIndex);
		int nNumImagesSecondNum = ImageCount(snSecondNumImageIndex);
		// The extra 2 are the operator image and the closing image from m_atxOperators[0].
		nEquationImages += nNumImagesFirstNum + nNumImagesSecondNum;
        m_nNumImages = 0;

		Texture[] txEquation = new Texture[nEquationImages];
		CreateEquation(ref txEquation, snFirstNumImageIndex, nOperator, snSecondNumImageIndex);

		// Display into system
        float fStartPos = m_fEquationStart - (nEquationImages / 2) * m_fEquationOffset;
		int nCurrentTex = 0;

		// The first number's digits are never counted in m_nNumImages.
		for(int i = 0; i < nNumImagesFirstNum; i++)
		{
			NumberScript num = (NumberScript)Instantiate(m_numPrefab);
			num.ChangeImageGUI(txEquation[nCurrentTex]);
			num.transform.position = 
				new Vector3(fStartPos + m_fEquationOffset * nCurrentTex, transform.position.y, transform.position.z);
			nCurrentTex += 1;
		}

		NumberScript newNum = (NumberScript)Instantiate(m_numPrefab);
		newNum.ChangeImageGUI(txEquation[nCurrentTex]);
		newNum.transform.position = 
			new Vector3(fStartPos + m_fEquationOffset * nCurrentTex, transform.position.y, transform.position.z);
		nCurrentTex += 1;

        if (newNum.transform.position.x >= 0.5f)
        {
            m_nNumImages += 1;
        }

		for(int i = 0; i < nNumImagesSecondNum; i++)
		{
			NumberScript num = (NumberScript)Instantiate(m_numPrefab);
			num.ChangeImageGUI(txEquation[nCurrentTex]);
			num.transform.position = 
				new Vector3(fStartPos + m_fEquationOffset * nCurrentTex, transform.position.y, transform.position.z);
			nCurrentTex += 1;

            if (num.transform.position.x >= 0.5f)
            {
                m_nNumImages += 1;
            }
		}

		NumberScript newNum2 = (NumberScript)Instantiate(m_numPrefab);
		newNum2.ChangeImageGUI(txEquation[nCurrentTex]);
		newNum2.transform.position = 
			new Vector3(fStartPos + m_fEquationOffset * nCurrentTex, transform.position.y, transform.position.z);
		nCurrentTex += 1;

        if (newNum2.transform.position.x >= 0.5f)
        {
            m_nNumImages += 1;
        }
	}

	public void Remove()
	{
		for(int i = 0; i < m_movingNumbers.Length; i++)
		{
			Destroy(m_movingNumbers[i].gameObject);
		}
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Splits a number into one entry per character of its text. 305 gives [3, 0, 5]; -47 gives [0,
	/// -4, 7], where slot 0 stands for the sign and stays 0.
	/// </summary>
	int[] GetNumImageIndex(int nNum)
	{
		int nNumDigits = nNum.ToString().Length;
		int[] nNumIndex = new int[nNumDigits];

		int negation = 0;
		if(nNum.ToString()[0] == '-')
			negation = 1;

		for(int i = negation; i < nNumDigits; i++)
		{
			nNumIndex[i] = int.Parse(nNum.ToString()[i] + "");
			// Negating the first digit records the sign without a separate entry.
			if(i == negation && nNum.ToString()[0] == '-' )
				nNumIndex[i] = -nNumIndex[i];
		}

		return nNumIndex;
	}

	/// <summary>
	/// Counts the sign slot of a negative number as an image.
	/// </summary>
	int ImageCount(int[] anNum)
	{
		return anNum.Length;
	}

	/// <summary>
	/// The array must hold both numbers' digit counts plus 2.
	/// </summary>
	void CreateEquation(ref Texture[] atxEquation, int[] anFirstNum, int nOperator, int[] anSecondNum)
	{
		int nPosition = 0;
		FinalNumImage(ref nPosition, ref atxEquation, anFirstNum);
		
		atxEquation[nPosition] = m_atxOperators[nOperator];
		nPosition += 1;
		
		FinalNumImage(ref nPosition, ref atxEquation, anSecondNum);
		
		atxEquation[nPosition] = m_atxOperators[0];
		nPosition += 1;
	}

	void FinalNumImage(ref int nPosition, ref Texture[] txEquation, int[] anNumber)
	{
		// goes through every digit
		for(int i = 0; i < anNumber.Length; i ++)
		{
			// Every entry is written, so nPosition advances by anNumber.Length; Mathf.Abs turns a
			// negated first digit back into a 0–9 index.
			txEquation[nPosition] = m_atxNumbers[Mathf.Abs(anNumber[i])];
			nPosition += 1;
		}
	}
	
	void FinalScoreImage(ref int nPosition, ref Texture[] txEquation, int[] anNumber)
	{
		bool bEnter = false;

		// goes through every digit
		for(int i = 0; i < anNumber.Length - 1; i ++)
		{
			// Entries are skipped until the first positive one; the last digit is always written
			// after the loop, so 0 still shows one image.
			if(bEnter || anNumber[i] > 0)
			{
				bEnter = true;

				txEquation[nPosition] = m_atxNumbers[anNumber[i]];
				nPosition += 1;
			}
		}

		txEquation[nPosition] = m_atxNumbers[anNumber[anNumber.Length - 1]];
		nPosition += 1;
	}
	
	/// <summary>
	/// The sign slot, the entry before the negated first digit, is skipped, so the minus sign gets
	/// no image; Mathf.Abs lets the negated digit pick its plain sprite. nPosition ends as the
	/// number of sprites set.
	/// </summary>
	void FinalNumImageSprite(ref int nPosition, ref Sprite[] spEquation, int[] anNumber)
	{
		// goes through every digit
		for(int i = 0; i < anNumber.Length - 1; i ++)
		{
			// Tracing -12, indices [0, -1, 2]: i = 0 is skipped because entry 1 is negative, i = 1
			// writes sprite 1, then the last step writes sprite 2, leaving nPosition at 2.
			if(anNumber[i + 1] >= 0)
			{
				spEquation[nPosition] = m_aspNumbers[Mathf.Abs(anNumber[i])];
				nPosition += 1;
			}
		}

		spEquation[nPosition] = m_aspNumbers[Mathf.Abs(anNumber[anNumber.Length - 1])];
		nPosition += 1;
	}
}
