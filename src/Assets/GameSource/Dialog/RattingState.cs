// The steps of the rating dialog: the stars, a review for 3 stars or less, the thanks.
public enum RattingState
{
    NONE,
    STAR,
    REVIEW,
    THANKS
}
