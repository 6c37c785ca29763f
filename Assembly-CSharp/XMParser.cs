/*
 * Turns marked-up text into a flat list of elements. BeginParse moves a ParseParam cursor through
 * the text. A '<' tries ParseTag, which reads a name, gets an element from XMElementFactory, feeds
 * it attributes and an optional value, and accepts either a "/>" or a "</Name>" close. A backslash
 * escape goes through ReadBellCharacter, and line breaks are dropped. Every other character is
 * added to the current text element, which is created on demand and ended by the next tag element.
 * An exception clears the partial result.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

//class XMParser

/// <summary>
/// XMParser
/// </summary> 

[System.Serializable]
public partial class XMParser
{
    protected static readonly char LF_CHAR = '\n';
    protected static readonly char CR_CHAR = '\r';
    protected static readonly char BELL_CHAR = '\\';
    protected static readonly char BEGIN_TAG_CHAR = '<';
    protected static readonly char END_F_TAG_CHAR = '/';
    protected static readonly char END_TAG_CHAR = '>';
    protected static readonly char ATTR_EQU_CHAR = '=';
    protected static readonly char ATTR_CAN_CHAR = '\"';
    protected static readonly char NAME_CHAR_UNDERLINE = '_';

	protected string mText;
    
    protected XMTextStyle mCurTextStyle;
    /// <summary>
    /// This is the text element that receives plain characters; when it is null, the next plain
    /// character starts a new text element.
    /// </summary>
    protected XMElement_Text mCurTextXMElement;
    /// <summary>
    /// Holds the output of BeginParse in source order, with tag elements and text runs mixed
    /// together.
    /// </summary>
    protected List<XMElement> mElementList;


	public XMParser()
	{
        mText = string.Empty;
        mCurTextStyle = null;
        mCurTextXMElement = null;
        mElementList = new List<XMElement>();
	}

	[System.Serializable]
    public class ParseParam
    {
        string mText;
        int mCurPos;

        public ParseParam( string text, int pos )
        {
            mText = text;
            mCurPos = pos;
        }

        public ParseParam( ParseParam other )
        {
            mText = other.mText;
            mCurPos = other.mCurPos;
        }

        public virtual void SetResult( ParseParam other )
        {
            mText = other.mText;
            mCurPos = other.mCurPos;
        }
        
        public virtual bool IsValidPos()
        {
            return ( mCurPos >= 0 && mCurPos < GetTextLength() );
        }

        public virtual char GetCurChar()
        {
            // An out-of-range position returns char 0, which matches none of the special
            // characters.
            return ( IsValidPos() == false ) ? (char)0 : mText[ mCurPos ];
        }

        public virtual string GetText()
        {
            return mText;
        }

        public virtual int GetTextLength()
        {
            return ( string.IsNullOrEmpty( mText ) == false ) ? mText.Length : 0;
        }

        public virtual int GetCurPos()
        {
            return mCurPos;	
        }

        public virtual void SetCurPos( int pos )
        {
            mCurPos = pos;
        }

        public virtual void StepNextPos()
        {
			mCurPos++;
        }

        public virtual void StepPos( int step )
        {
            mCurPos += step;
        }

        public virtual bool StringEqual( string tag, bool ignoreCase )
        {
            // Compares at most tag.Length characters at the cursor; near the end fewer characters
            // remain, and the shorter text then compares unequal instead of matching.
            return ( string.Compare( mText, mCurPos, tag, 0, tag.Length, ignoreCase ) == 0 );
        }

    };

	[System.Serializable]
	public class AttrPair
	{
        string mName;
        string mValue;

        public AttrPair( string name, string val )
        {
            mName = name;
            mValue = val;
        }

        public virtual string GetName()
        {
            return mName;
        }

        public virtual string GetValue()
        {
            return mValue;
        }
    };


	public virtual List<XMElement> GetElementList()
	{
		return mElementList;
	}
    
	public virtual void ClearParse()
	{
		mCurTextStyle = null;
        mCurTextXMElement = null;
		mElementList.Clear();
	}
    
	public virtual void SetText( string text )
	{
		mText = text;		
	}
    
	public virtual void BeginParse()
	{
        ClearParse();
        // Null or empty text leaves the element list empty.
        if ( String.IsNullOrEmpty( mText ) ) return;

        try
        {
            ParseParam parseParam = new ParseParam( mText, 0 );
            XMElement xmElement = null;
            while ( parseParam.IsValidPos() )
            {
                if ( parseParam.GetCurChar() == BEGIN_TAG_CHAR )
                {
                    parseParam.StepNextPos();
                    xmElement = ParseTag( parseParam );
                    // When parsing fails, ParseTag has not moved the cursor, so only '<' is
                    // emitted and the characters after it are read again as plain text; for
                    // example "x<?" becomes a single text element "x<?", because '?' cannot start
                    // a name.
                    if ( xmElement != null )
                    {
                        AddNewXMElement( xmElement );
                    }
                    else
                    {
                        AddNormalCharacter( BEGIN_TAG_CHAR );
                    }
                }
                else if ( parseParam.GetCurChar() == BELL_CHAR )
                {
                    parseParam.StepNextPos();
                    char c = ReadBellCharacter( parseParam );
                    // A zero result from ReadBellCharacter adds nothing to the output.
                    if ( c != 0 ) AddNormalCharacter( c );
                }   // if ( parseParam.GetCurChar() == BEGIN_TAG_CHAR ) else
                else if ( parseParam.GetCurChar() == LF_CHAR || 
                          parseParam.GetCurChar() == CR_CHAR )
                {
                    // Line breaks in the source are dropped rather than kept as text.
                    parseParam.StepNextPos();
                }
                else
                {
                    AddNormalCharacter( parseParam.GetCurChar() );
                    parseParam.StepNextPos();
                }
            }	// while ( parseParam.IsValidPos() )
        }
        catch ( Exception ex )
        {
            DebugLog.Error( ex );
            // Clearing here means a failed parse yields an empty list instead of a partial one.
            ClearParse();
        }
	}
    

	// <Test a=\"x\">value</Test>
    private XMElement ParseTag( ParseParam parseParam )
    {
        ParseParam parseResult = new ParseParam( parseParam );

        SkipWhiteSpace( parseResult );

        string elementName = ReadName( parseResult );
        // The name must be followed by more text, so a bare "<B" at the end of the input fails.
        if ( !IsValidPos( parseResult ) || String.IsNullOrEmpty( elementName ) ) return null;

        XMElement xmElement = XMElementFactory.CreateXMElement( elementName );
        if ( xmElement == null ) return null;


        // The close tag is built as "</" plus the name, without '>'; the '>' is matched on its own
        // after optional whitespace.
        string endTag = string.Empty;
        endTag += BEGIN_TAG_CHAR;
        endTag += END_F_TAG_CHAR;
        endTag += elementName;

        while ( IsValidPos( parseResult ) )
        {
            SkipWhiteSpace( parseResult );
            if ( IsValidPos( parseResult ) == false )
            {
                return null;
            }
            
			// For a self-closing tag, '/' must be directly followed by '>', so "/ >" fails.
			if ( parseResult.GetCurChar() == END_F_TAG_CHAR )
            {
                //结束元素
				parseResult.StepNextPos();
                if ( ! ( IsValidPos( parseResult ) && parseResult.GetCurChar() == END_TAG_CHAR ) )
                {
                    return null;
                }

				parseResult.StepNextPos();
                
				parseParam.SetResult( parseResult );
                return xmElement;
            }
            
			if ( parseResult.GetCurChar() == END_TAG_CHAR )
            {
                //值
				parseResult.StepNextPos();
                string val = ParseValue( parseResult, endTag );
                // Reaching the end means no case-sensitive "</Name" was found; for example
                // `<B>x</b>` fails as a whole, and its characters are then read as plain text.
                if ( IsValidPos( parseResult ) == false )
                {
                    return null;
                }

                xmElement.ParseValue( val );

                //结束元素
                if ( parseResult.StringEqual( endTag, false ) )
                {
                    parseResult.StepPos( endTag.Length );
                    SkipWhiteSpace( parseResult );
                    // Whitespace is allowed before '>', as in "</B  >". A longer name that shares
                    // the prefix fails: in `<B>x</Bold>`, the value stops at "</B", and the next
                    // character is 'o', not '>'.
                    if ( parseResult.GetCurChar() == END_TAG_CHAR )
                    {
                        parseResult.StepNextPos();
                        parseParam.SetResult( parseResult );
                        return xmElement;
                    }
                }

				return null;
			}
            
			// Anything other than '/' or '>' must be an attribute, and a malformed attribute fails
			// the whole tag.
			AttrPair attrPair = ParseAttr( parseResult );
            if ( attrPair == null )
            {
                return null;
            }
  
            xmElement.ParseAttr( attrPair.GetName(), attrPair.GetValue() );
        }

		parseParam.SetResult( parseResult );
		return xmElement;
    }

    /// <summary>
    /// ReadText steps past the close tag when it finds it; stepping back leaves the cursor on
    /// "&lt;/Name" so ParseTag can check the close. If the close is missing, the cursor stays at
    /// the end of the text.
    /// </summary>
    private string ParseValue( ParseParam parseParam, string endTag )
    {
        string val = ReadText( parseParam, false, endTag, false );
        if ( parseParam.IsValidPos() ) parseParam.StepPos( -endTag.Length );
        return val;
    }

    /// <summary>
    /// Accepts name="value" with whitespace allowed around '='; the value must be in double quotes
    /// and is read up to the next '"'.
    /// </summary>
    private AttrPair ParseAttr( ParseParam parseParam )
    {
        ParseParam parseResult = new ParseParam( parseParam );

        SkipWhiteSpace( parseResult );

        string attrName = ReadName( parseResult );
        // Text must remain after the name, because an '=' and a quoted value still have to follow.
        if ( IsValidPos( parseResult ) == false )
        {
            return null;
        }

        if ( string.IsNullOrEmpty( attrName ) )
        {
            return null;
        }

        SkipWhiteSpace( parseResult );
        if ( ! ( parseResult.IsValidPos() && parseResult.GetCurChar() == ATTR_EQU_CHAR ) )
        {
            return null;
        }

        parseResult.StepNextPos();
        SkipWhiteSpace( parseResult );
        if ( ! ( parseResult.IsValidPos() && parseResult.GetCurChar() == ATTR_CAN_CHAR ) )
        {
            return null;
        }

        parseResult.StepNextPos();
        string endTag = string.Empty;
        endTag += ATTR_CAN_CHAR;

        string attrVal = ReadText( parseResult, false, endTag, false );

        parseParam.SetResult( parseResult );
        
        return new AttrPair( attrName, attrVal );
    }

    /// <summary>
    /// Collects a run of letters, digits and '_'; for example "Font size" gives "Font" and leaves
    /// the cursor on the space. An empty result leaves the cursor where it was.
    /// </summary>
    private string ReadName( ParseParam parseParam )
    {
        string text = parseParam.GetText();
        int beginIndex = parseParam.GetCurPos();

        string name = string.Empty;

        int nameLen = 0;
		for ( int i = beginIndex; IsValidPos( text, i ) && ( char.IsLetterOrDigit( text[i] )  || text[i] == NAME_CHAR_UNDERLINE); ++i )
        {
            ++nameLen;
        }

        if ( nameLen > 0 )
        {
            name = text.Substring( beginIndex, nameLen );
            parseParam.SetCurPos( ( beginIndex + nameLen ) );
        }

        return name;
	}

    /// <summary>
    /// Collects characters until endTag, decoding escapes and dropping CR and LF. With
    /// trimWhiteSpace set, leading whitespace is skipped and each run of whitespace becomes one
    /// space written only before the next visible character, so "  a   b  " gives "a b".
    /// </summary>
    private string ReadText( ParseParam parseParam, bool trimWhiteSpace, string endTag, bool caseInsensitive )
    {
        string text = string.Empty;

        char c;
				
		if ( trimWhiteSpace == false )
		{
			while ( parseParam.IsValidPos() && ! parseParam.StringEqual( endTag, caseInsensitive ) )
			{
				if ( parseParam.GetCurChar() == BELL_CHAR )
				{
					parseParam.StepNextPos();
					c = ReadBellCharacter( parseParam );
					if ( c != 0 ) text += c;
				}
                else if ( parseParam.GetCurChar() == LF_CHAR || 
                          parseParam.GetCurChar() == CR_CHAR )
                {
                    parseParam.StepNextPos();
                }
				else 
				{
					text += parseParam.GetCurChar();
					parseParam.StepNextPos();
				}
			}
		}
		else
		{
			bool spaceFlag = false;
            SkipWhiteSpace( parseParam );
			while ( parseParam.IsValidPos() && ! parseParam.StringEqual( endTag, caseInsensitive ) )
			{
				if ( IsWhiteSpace( parseParam.GetCurChar() ) )
				{
					spaceFlag = true;
					parseParam.StepNextPos();
					continue;
				}
				else if ( spaceFlag )
				{
					text += ' ';
					spaceFlag = false;
				}
					
				if ( parseParam.GetCurChar() == BELL_CHAR )
				{
					parseParam.StepNextPos();
					c = ReadBellCharacter( parseParam );
					if ( c != 0 ) text += c;
				}
                else if ( parseParam.GetCurChar() == LF_CHAR ||
                          parseParam.GetCurChar() == CR_CHAR )
                {
                    parseParam.StepNextPos();
                }
				else 
				{
					text += parseParam.GetCurChar();
					parseParam.StepNextPos();
				}
			}
		}	// if ( ! trimWhiteSpace ) else

		// The cursor moves past endTag only when it was found; otherwise it stays at the end of
		// the text.
		if ( parseParam.IsValidPos() ) parseParam.StepPos( endTag.Length );
		return text;
    }

    private bool IsWhiteSpace( char c )
    {
        return ( char.IsWhiteSpace(c) || c == LF_CHAR || c == CR_CHAR);
    }

    private int SkipWhiteSpace( string text, int beginIndex )
    {
        while ( IsValidPos( text, beginIndex ) && IsWhiteSpace( text[beginIndex] ) ) ++beginIndex;
        return beginIndex;
    }

    private void SkipWhiteSpace( ParseParam parseParam )
    {
        while ( parseParam.IsValidPos() && IsWhiteSpace( parseParam.GetCurChar() ) ) 
            parseParam.StepNextPos();
    }

    private bool IsValidPos( string text, int pos )
    {
        return ( pos >= 0 && pos < text.Length );
    }

    private bool IsValidPos( ParseParam parseParam )
    {
        return ( parseParam.GetCurPos() >= 0 && parseParam.GetCurPos() < parseParam.GetTextLength() );
    }

	private bool Atom_AddXMElement( XMElement element )
	{
		if ( element == null ) return false;

		mElementList.Add( element );
		return true;
	}

    private void AddNewXMElement( XMElement element )
    {
        // A tag element ends the current text run, so "a<B/>b" gives text "a", element B, and then
        // a new text element "b".
        if ( Atom_AddXMElement( element ) ) mCurTextXMElement = null;
    }

	private void AddNormalCharacter( char c )
	{
		if ( mCurTextXMElement == null )
		{
			// The text element is added to the list as soon as it is created, and later characters
			// are appended to it in place. If the factory returns null, the character is dropped.
			mCurTextXMElement = XMElementFactory.CreateXMElement( XMElement.EType.Text ) as XMElement_Text;

			if ( mCurTextXMElement != null ) Atom_AddXMElement( mCurTextXMElement );
		}

        if ( mCurTextXMElement != null ) mCurTextXMElement.AddCharacter( c );
	}

    public virtual void Main()
    {

    }


}
