/// <summary>
/// Annotation styles with explicit codes: none is 0, bubble is 1 and inline is 2.
/// </summary>
public enum AN_PlusBtnAnnotation 
{
	ANNOTATION_NONE = 0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2
}
