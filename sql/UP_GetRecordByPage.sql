-- Paging procedures used by wap_qiandao_config_DAL.GetList; @PageIndex counts from 1.
-- @fldName: the columns to show; @OrderfldName: the field to order by; @OrderType non-zero: descending;
-- @IsReCount non-zero: a second result set with the total count; @strWhere: a condition without 'where', '' for all rows.
-- @StatfldName and @TotalCount are taken as given.
create procedure UP_GetRecordByPageOrder
	@tblName varchar(255),
	@fldName varchar(1000) = '*',
	@OrderfldName varchar(255),
	@StatfldName varchar(255) = '',
	@TotalCount int = 0,
	@PageSize int = 10,
	@PageIndex int = 1,
	@IsReCount int = 0,
	@OrderType bit = 0,
	@strWhere varchar(1000) = ''
as
begin
	declare @where nvarchar(1100) = case when @strWhere <> '' then N' where ' + @strWhere else N'' end
	declare @Skip int = (@PageIndex - 1) * @PageSize
	declare @sql nvarchar(4000) = N'select ' + @fldName + N' from ' + @tblName + @where + N' order by ' + @OrderfldName
		+ case when @OrderType <> 0 then N' desc' else N' asc' end + N' offset @Skip rows fetch next @PageSize rows only'
	exec sp_executesql @sql, N'@Skip int, @PageSize int', @Skip, @PageSize
	if @IsReCount <> 0
	begin
		set @sql = N'select count(*) as Total from ' + @tblName + @where
		exec sp_executesql @sql
	end
end
go
-- Every column, ordered by @fldName.
create procedure UP_GetRecordByPage
	@tblName varchar(255),
	@fldName varchar(255),
	@PageSize int = 10,
	@PageIndex int = 1,
	@IsReCount int = 0,
	@OrderType bit = 0,
	@strWhere varchar(1000) = ''
as
begin
	exec UP_GetRecordByPageOrder @tblName, '*', @fldName, '', 0, @PageSize, @PageIndex, @IsReCount, @OrderType, @strWhere
end
go
