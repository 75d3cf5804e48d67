using System;

namespace C1.Word
{
	/// <summary>
	/// Provides information about a C1Word object.
	/// </summary>
	public interface IC1WordInfo
	{
		/// <summary>
		/// Gets or sets a title of the object.
		/// </summary>
		string Title{get;set;}


		/// <summary>
		/// Gets or sets an author of the object.
		/// </summary>
		string Author{get;set;}


		/// <summary>
		/// Gets or sets an operator of the object.
		/// </summary>
		string Operator{get;set;}


		/// <summary>
		/// Gets or sets the time of object creation.
		/// </summary>
		DateTime CreationTime{get;set;}


		/// <summary>
		/// Gets or sets the time of object modification.
		/// </summary>
		DateTime RevisionTime{get;set;}


		/// <summary>
		/// Gets or sets a subject of the object.
		/// </summary>
		string Subject{get;set;}


		/// <summary>
		/// Gets or sets keywords of the object.
		/// </summary>
		string[] Keywords{get;set;}


		/// <summary>
		/// Gets or sets a company of the object.
		/// </summary>
		string Company{get;set;}


		/// <summary>
		/// Gets or sets a manager of the object.
		/// </summary>
		string Manager {get;set;}


		/// <summary>
		/// Gets or sets a comment of the object.
		/// </summary>
		string Comment{get;set;}
	}
}
