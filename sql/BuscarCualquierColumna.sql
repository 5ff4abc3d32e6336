-- Procedimiento que ConsultaBD.BuscarCualquierColumna llama cuando nombreColumnaABuscar es "Cualquiera":
-- las filas de la tabla o vista @tabla en que alguna columna contiene @buscarTermino.
-- @vigente (" and [Vigente]=1"), @filtrosAdicionales y @orderBy (" order by ...") llegan armados por
-- ConsultaBD; @top200 = 1 deja solo las primeras 200 filas; @ejecutarCOMO, si no viene vacio
-- (ej: "execute as user = 'usuario'"), se ejecuta antes de la consulta y se revierte despues.
create procedure BuscarCualquierColumna
    @buscarTermino varchar(8000),
    @tabla varchar(256),
    @vigente varchar(8000),
    @filtrosAdicionales varchar(8000),
    @top200 bit,
    @orderBy varchar(8000),
    @ejecutarCOMO varchar(8000)
as
begin
    set nocount on;
    declare @condiciones nvarchar(max), @sql nvarchar(max);

    select @condiciones = coalesce(@condiciones + ' or ', '') +
           'cast(' + quotename(c.name) + ' as nvarchar(max)) like ''%'' + @buscarTermino + ''%'''
    from sys.columns c
    where c.object_id = object_id(@tabla) and type_name(c.system_type_id) <> 'image'
    order by c.column_id;

    set @sql = isnull(@ejecutarCOMO, '') +
               ' select ' + case when @top200 = 1 then 'top 200 ' else '' end + '* from ' + isnull(quotename(parsename(@tabla, 2)) + '.', '') + quotename(parsename(@tabla, 1)) +
               ' where (' + isnull(@condiciones, '1=0') + ')' + isnull(@vigente, '') + isnull(@filtrosAdicionales, '') +
               ' ' + isnull(@orderBy, '') +
               case when isnull(@ejecutarCOMO, '') <> '' then ' revert' else '' end;

    exec sp_executesql @sql, N'@buscarTermino varchar(8000)', @buscarTermino = @buscarTermino;
end
